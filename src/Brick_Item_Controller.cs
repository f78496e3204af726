using UnityEngine;
using PriraDor;

/// <summary>
/// Block the hero hits from below: it gives its coins one at a time or lets its item rise out,
/// and is spent once they are gone; an empty block breaks under the super hero only.
/// </summary>
public class Brick_Item_Controller : MonoBehaviour {
	public int numCoin;
	public GameObject item_Obj;
	public bool het_item;
	[HideInInspector]
	public GameObject enemyOnBrick;
	[HideInInspector]
	public GameObject namOnBrick;

	public void TriggerHead()
	{
		if (het_item)
		{
			SoundManager.Not_Trigger_Brick ();
		}
		else if (numCoin > 0)
		{
			GameObject coin_Ins = (GameObject)Instantiate (MainScene.Instance.spriteCoinAdd_obj, transform.position, Quaternion.identity);
			coin_Ins.transform.parent = MainScene.Instance.Ins_Obj_Parent.transform;
			SoundManager.Coin ();
			MainScene.Instance.ChangeCoin (1);
			numCoin --;
			het_item = numCoin == 0;
		}
		else if (item_Obj != null)
		{
			// The item starts inside the block and rises out of it on its own.
			GameObject item_Ins = (GameObject)Instantiate (item_Obj, transform.position, Quaternion.identity);
			item_Ins.transform.parent = MainScene.Instance.Ins_Obj_Parent.transform;
			SoundManager.ItemShow ();
			het_item = true;
		}
		else if (GameContex.isSupperMario)
		{
			SoundManager.Brick_Break ();
			Destroy (gameObject);
		}
		else
		{
			SoundManager.Not_Trigger_Brick ();
		}
	}
}
