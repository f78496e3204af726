/*
 * Drives a bouncing item. It rises 0.2 units from its spawn point, then moves right under gravity
 * through a CharacterController2D, relaunching upward whenever it is grounded. It turns around at
 * bricks and destroys itself once it is behind and below the camera. Awake fixes the despawn
 * height and the rise target, subscribes to controller events and starts two coroutines named by
 * decoded strings. The rise loop sets startRun, after which Update runs ItemStartRun every frame.
 * Update also uses the same linecast probe and flip as Item_Nam_Controller.
 */
using UnityEngine;
using System.Collections;
using Prime31;

public class Item_Sao_Controller : MonoBehaviour {
	public float gravity = -36f;
	public float runSpeed = 8.8f;
	public float groundDamping = 20f;
	public float inAirDamping = 5f;
	
	[HideInInspector]
	float normalizedHorizontalSpeed;
	
	private CharacterController2D _controller;
	private RaycastHit2D _lastControllerColliderHit;
	private Vector3 _velocity;	
	
	float postCamera_EnemyOutX;
	float postCamera_EnemyOutY;        
	
	public LayerMask groundMaskBrick;
	
	bool startRun;
	float posY_StartRun;
	float revertBrick = -0.21f;
	
	void Awake()
	{
		postCamera_EnemyOutY = MainScene.Instance.postLeftCamera.localPosition.y + MainScene.Instance.cameraObj.localPosition.y;
		// The rise target needs 200 steps of 0.001, each waiting at least one frame.
		posY_StartRun = transform.localPosition.y + 0.2f;
		
		_controller = GetComponent<CharacterController2D>();
		// listen to some events for illustration purposes
		_controller.onControllerCollidedEvent += onControllerCollider;
		_controller.onTriggerEnterEvent += onTriggerEnterEvent;
		_controller.onTriggerExitEvent += onTriggerExitEvent;
		
		// 0.22 × runSpeed 8.8 gives a target speed of 1.936 units per second.
		normalizedHorizontalSpeed = 0.22f;
		
		StartCoroutine (EncryptManager.getInstance().decode("JgQdBgcAECcBHQwuGwY="));
		
		StartCoroutine (EncryptManager.getInstance().decode("LAADLTgAHxU8CA=="));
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

	}
	
	// Update is called once per frame
	void Update () {
		if (startRun) {
			ItemStartRun();
		}
		
		// The segment runs from 0.21 below to 0.211 above centre, offset 0.21 toward the travel
		// direction.
		RaycastHit2D checkOnBrick = Physics2D.Linecast(new Vector3(transform.position.x - revertBrick, transform.position.y - 0.21f), 
		                                               new Vector3(transform.position.x - revertBrick, transform.position.y + 0.211f), 
		                          										 groundMaskBrick);
		Debug.DrawLine (new Vector3(transform.position.x - revertBrick, transform.position.y - 0.21f), 
		                new Vector3(transform.position.x - revertBrick, transform.position.y + 0.211f), Color.blue);
		// On a hit, the speed sign, the sprite scale and the probe side all flip together.
		if(checkOnBrick.collider != null)
		{
			normalizedHorizontalSpeed = -normalizedHorizontalSpeed;
			transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
			revertBrick *= -1;
		}
	}
		
	IEnumerator DestroyWhenOut()
	{
		while (true) {
			yield return new WaitForSeconds(3.6f);
			postCamera_EnemyOutX = MainScene.Instance.postLeftCamera.localPosition.x + MainScene.Instance.cameraObj.localPosition.x - 3.98f;
			// The item despawns only when it is at or left of the recomputed edge and also at or
			// below the Awake height.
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
			_velocity.y = Mathf.Sqrt( 1.2f * -gravity );
		
		var smoothedMovementFactor = _controller.isGrounded ? groundDamping : inAirDamping; // how fast do we change direction?
		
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
				// Until startRun is set, Update only probes for bricks and does not move the item.
				startRun = true;
				break;
			}
		}
	}
}
