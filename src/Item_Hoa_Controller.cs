/*
 * Raises the object 0.338 units above its starting local position in 0.01 steps, one at most every
 * 0.005 seconds, and then stops. Start launches the movement through a coroutine named by a
 * decoded string.
 */
using UnityEngine;
using System.Collections;

public class Item_Hoa_Controller : MonoBehaviour {
	float posY_Idle;
	void Awake()
	{
	
	}
	// Use this for initialization
	void Start () {
		posY_Idle = transform.localPosition.y + 0.338f;
		StartCoroutine (EncryptManager.getInstance().decode("LAADLTgAHxU8CA=="));
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	IEnumerator Nam_MoveUp()
	{
		float posAdd = 0.01f;
		
		while (true) {
			yield return new WaitForSeconds(0.005f);
			transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + posAdd, 0);
			if(transform.localPosition.y >= posY_Idle)
			{
				break;
			}
		}
	}
}
