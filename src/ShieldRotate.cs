using UnityEngine;

/// <summary>
/// Spins the object around its z axis every frame, in degrees per second scaled by frame time.
/// </summary>
public class ShieldRotate : MonoBehaviour {
	public TypeRotate typeRotate;
	private Transform trans_Cache;
	private int speed;
	// Use this for initialization
	void Start () {
		trans_Cache = transform;
		// Left spins slowly backwards at -86 degrees a second; any other type spins forwards at
		// 8686.
		if (typeRotate == TypeRotate.Left)
		{
			speed = -86;
		}
		else
		{
			speed = 8686;
		}
	}
	
	// Update is called once per frame
	void Update () {
		trans_Cache.Rotate (0, 0, speed * Time.deltaTime); 
	}
}
