/*
 * Drives a walking item. It first rises out of its spawn point, then moves under gravity through a
 * CharacterController2D, turns around at bricks, and deletes itself once the camera leaves it
 * behind. Awake caches the despawn height and the rise target, subscribes to controller events and
 * starts three coroutines named by decoded strings. Once the rise loop sets startRun, Update calls
 * ItemStartRun every frame. While the item overlaps a collider with a decoded tag, it registers
 * itself as that brick's namOnBrick.
 */
using UnityEngine;
using System.Collections;
using Prime31;

public class Item_Nam_Controller : MonoBehaviour {
	public float gravity = -25f;
	public float runSpeed = 6f;
	public float groundDamping = 20f;
	public float inAirDamping = 5f;
	
	[HideInInspector]
	public float normalizedHorizontalSpeed;
	
	private CharacterController2D _controller;
	private RaycastHit2D _lastControllerColliderHit;
	private Vector3 _velocity;

	float postCamera_EnemyOutX;
	float postCamera_EnemyOutY;        

	public LayerMask groundMaskBrick;

	bool startRun;
	bool readyTriggerHead;
	float posY_StartRun;
	float revertBrick = -0.21f;

	void Awake()
	{
		// The despawn height is fixed here from the camera's position at spawn time. Only the x
		// threshold is recomputed later, in DestroyWhenOut.
		postCamera_EnemyOutY = MainScene.Instance.postLeftCamera.localPosition.y + MainScene.Instance.cameraObj.localPosition.y;
		// The rise target is 0.56 above spawn, which needs 560 steps of 0.001, each waiting at
		// least one frame.
		posY_StartRun = transform.localPosition.y + 0.56f;

		_controller = GetComponent<CharacterController2D>();
		// listen to some events for illustration purposes
		_controller.onControllerCollidedEvent += onControllerCollider;
		_controller.onTriggerEnterEvent += onTriggerEnterEvent;
		_controller.onTriggerExitEvent += onTriggerExitEvent;
		
		// A positive value moves right. Multiplied by runSpeed 6, it gives a target speed of 0.72
		// units per second.
		normalizedHorizontalSpeed = 0.12f;
		
		StartCoroutine (EncryptManager.getInstance().decode("JgQdBgcAECcBHQwuGwY="));
		
		StartCoroutine (EncryptManager.getInstance().decode("LAADLTgAHxU8CA=="));

		StartCoroutine (EncryptManager.getInstance().decode("MAQPFgw7GxkOHwcTJhcUCw=="));
	}

	// Use this for initialization
	void start() {
				
	}
	
	void onControllerCollider( RaycastHit2D hit )
	{
		// bail out on plain old ground hits cause they arent very interesting
		if( hit.normal.y == 1f )
			return;
	}
	
	void onTriggerEnterEvent( Collider2D col )
	{
	
	}
	
	void onTriggerExitEvent( Collider2D col )
	{
	
	}

	void OnTriggerEnter2D(Collider2D col)
	{
		if (col.CompareTag (EncryptManager.getInstance().decode("IBMHER4=")))
		{
			col.gameObject.GetComponent<Brick_Item_Controller>().namOnBrick = gameObject;
		}
	}

	/// <summary>
	/// Does the same reversal as a brick hit in Update. It flips the speed sign, the sprite scale
	/// and the probe side together, so the probe stays in front.
	/// </summary>
	public void Change_normalizedHorizontalSpeed()
	{
		normalizedHorizontalSpeed = -normalizedHorizontalSpeed;
		transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
		revertBrick *= -1;
	}
	
	void OnTriggerExit2D(Collider2D col)
	{
		if (col.CompareTag (EncryptManager.getInstance().decode("IBMHER4=")))
		{
			// Clears the field only if the brick still points at this item, so an item registered
			// after it is left alone.
			if(col.gameObject.GetComponent<Brick_Item_Controller>().namOnBrick == gameObject)
			col.gameObject.GetComponent<Brick_Item_Controller>().namOnBrick = null;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (startRun) {
			ItemStartRun();
		}
		
		// Probes a vertical segment from 0.21 below to 0.211 above centre, offset 0.21 in the
		// travel direction. For example, moving right with revertBrick -0.21 puts the segment at x
		// + 0.21.
		RaycastHit2D checkOnBrick = Physics2D.Linecast (new Vector3(transform.position.x - revertBrick, transform.position.y - 0.21f), 
		                                                new Vector3(transform.position.x - revertBrick, transform.position.y + 0.211f), 
		                                                groundMaskBrick);
		Debug.DrawLine (new Vector3(transform.position.x - revertBrick, transform.position.y - 0.21f), 
		                new Vector3(transform.position.x - revertBrick, transform.position.y + 0.211f), Color.blue);
		if(checkOnBrick.collider != null)
		{
			// Any hit on groundMaskBrick reverses direction, mirrors the sprite and moves the
			// probe to the other side.
			normalizedHorizontalSpeed = -normalizedHorizontalSpeed;
			transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
			revertBrick *= -1;
		}
	}
	
	IEnumerator ReadyTriggerHead()
	{
		// readyTriggerHead turns true 1.16 seconds after Awake.
		yield return new WaitForSeconds (1.16f);

		readyTriggerHead = true;
	}
	
	IEnumerator DestroyWhenOut()
	{
		while (true) {
			yield return new WaitForSeconds(3.6f);
			// Checked every 3.6 seconds: the left camera marker plus the camera x, less 3.98.
			postCamera_EnemyOutX = MainScene.Instance.postLeftCamera.localPosition.x + MainScene.Instance.cameraObj.localPosition.x - 3.98f;
			// Both tests must pass: the item must be at or left of that edge, and at or below the
			// height stored in Awake.
			if(postCamera_EnemyOutX >= transform.localPosition.x)
			{
				if(postCamera_EnemyOutY >= transform.localPosition.y)
				{
					Destroy(gameObject);
					break;
				}
			}
		}
	}
	
	void ItemStartRun(){
		// reset velocity.y each frame if we are grounded so we dont continually increase it
		if( _controller.isGrounded )
			_velocity.y = 0;

		var smoothedMovementFactor = _controller.isGrounded ? groundDamping : inAirDamping; // how fast do we change direction?

		// On the ground the lerp factor is deltaTime × 20, so at 60 fps each frame closes a third
		// of the gap to the target speed. In the air it uses × 5.
		_velocity.x = Mathf.Lerp( _velocity.x, normalizedHorizontalSpeed * runSpeed, Time.deltaTime * smoothedMovementFactor );

		// apply gravity before moving
		_velocity.y += gravity * Time.deltaTime;

		_controller.move( _velocity * Time.deltaTime );

		// grab our current _velocity to use as a base for all calculations
		_velocity = _controller.velocity;
	}

	IEnumerator Nam_MoveUp()
	{
		float posAdd = 0.001f;

		while (true) {
			yield return new WaitForSeconds(0.005f);
			transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + posAdd, 0);
			if(transform.localPosition.y >= posY_StartRun)
			{
				// Gravity and walking start only when the rise has finished.
				startRun = true;
				break;
			}
		}
	}
}
