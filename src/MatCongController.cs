using UnityEngine;

/// <summary>
/// Pipe entrance; it records itself on the player while the player overlaps it.
/// </summary>
public class MatCongController : MonoBehaviour {
	public TypeMatCong typeMatCong;
	public int numLevelNext;
	public bool isNgang;
	public bool isDoc;
	// Use this for initialization
	void Start () {
		// Exactly one of isNgang or isDoc is set from the type; any other type leaves both false.
		if (typeMatCong == TypeMatCong.Ngang) {
			isNgang = true;
		} else if (typeMatCong == TypeMatCong.Doc) {
			isDoc = true;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter2D(Collider2D col)
	{
		if (col.CompareTag (EncryptManager.getInstance().decode("Mg0PCxAd"))) {
			col.GetComponent<PlayerController>().matCongTrigger = this.gameObject;
		}
	}

	void OnTriggerExit2D(Collider2D col)
	{
		// Clears the player's pipe reference only if it is this pipe, so exiting one overlapping
		// pipe keeps the other.
		if (col.CompareTag (EncryptManager.getInstance().decode("Mg0PCxAd")) && col.GetComponent<PlayerController>().matCongTrigger == this.gameObject) {
			col.GetComponent<PlayerController>().matCongTrigger = null;
		}
	}
}
