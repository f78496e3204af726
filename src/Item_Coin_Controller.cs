/*
 * Animates a popped-up coin or a floating score text. Start records peak heights above the
 * starting local position and, by typeItem, starts a coroutine named by a decoded string. Each
 * movement loop steps every 0.01 seconds, rises until it reaches its peak, then sinks and destroys
 * the object a set distance below that peak. Alongside the movement, a coroutine raises the
 * sprite's or text's sorting order.
 */
using UnityEngine;
using System.Collections;

public class Item_Coin_Controller : MonoBehaviour {
	float posY_CoinMax;
	float posY_ScoreTextMax;
	Transform gameObj_trans;
	public TypeItem typeItem;
	// Use this for initialization
	void Start () {
		gameObj_trans = gameObject.transform;
		// Coin peaks 1.6 units above its start, e.g. a start y of 2.0 gives a peak of 3.6.
		posY_CoinMax = gameObj_trans.localPosition.y + 1.6f;
		posY_ScoreTextMax = gameObj_trans.localPosition.y + 1.2f;
		
		if (typeItem == TypeItem.coin)
		{
			StartCoroutine (EncryptManager.getInstance().decode("IQ4HHDwBGj0GDgc="));
		}
		else if (typeItem == TypeItem.text)
		{
			StartCoroutine (EncryptManager.getInstance().decode("NgQWBiYMBgIMMQwSIx0DCg=="));
		}
	}
	
	IEnumerator TextScoreInsMove()
	{
		float posAdd = 0.038f;
		
		StartCoroutine (EncryptManager.getInstance().decode("IQkPHBIKJgINHRAtDwsQHQ=="));
		
		while (true) {
			yield return new WaitForSeconds (0.01f);
			gameObj_trans.localPosition = new Vector3(gameObj_trans.localPosition.x, gameObj_trans.localPosition.y + posAdd, 0);
			
			if(gameObj_trans.localPosition.y >= posY_ScoreTextMax)
			{
				posAdd = -0.01f;
			}
			
			// The posAdd < 0 test matters because the text starts 1.2 below its peak, already
			// under this threshold, so without it the text would vanish on the first step.
			if(gameObj_trans.localPosition.y <= posY_ScoreTextMax - 0.056f && posAdd < 0)
			{
				Destroy(gameObject);
				break;
			}
		}
	}
	
	IEnumerator CoinInsMove()
	{
		float posAdd = 0.08f;
		
		StartCoroutine (EncryptManager.getInstance().decode("IQkPHBIKJgINHRAtDwsQHQ=="));
		
		while (true) {
			yield return new WaitForSeconds (0.01f);
			gameObj_trans.localPosition = new Vector3(gameObj_trans.localPosition.x, gameObj_trans.localPosition.y + posAdd, 0);
			
			if(gameObj_trans.localPosition.y >= posY_CoinMax)
			{
				posAdd = -0.068f;
			}
			
			// Coin is removed once it sinks 0.66 below its peak, which is 0.94 above where it
			// started.
			if(gameObj_trans.localPosition.y <= posY_CoinMax - 0.66f && posAdd < 0)
			{
				Destroy(gameObject);
				break;
			}
		}
	}
	
	IEnumerator ChangeOrderLayer()
	{
		// The sorting order becomes 5 after 0.06 seconds.
		yield return new WaitForSeconds (0.06f);
		
		if (typeItem == TypeItem.coin)
		{
			gameObject.GetComponent<tk2dSprite>().SortingOrder = 5;
		}
		else if (typeItem == TypeItem.text)
		{
			gameObject.GetComponent<tk2dTextMesh>().SortingOrder = 5;
		}
	}
}
