/*
 * Drives the player character of a 2D side-scroller. Each frame, Update reads the arrow keys and
 * the on-screen button flags, builds a velocity from damping and gravity, and moves through
 * CharacterController2D. It then drags the camera and the left clamp forward and runs linecasts
 * below and above the player to stomp enemies, take hits and bump bricks. Trigger contacts handle
 * pickups, the flag pole and enemy hits. Power state lives in the static GameContex flags
 * isSupperMario, isShooting and isShield, which pick the animations and hit outcomes. The button
 * handlers registered in Start only set flags or velocity, while timed coroutines end cooldowns,
 * invulnerability, death and pipe exits.
 */
using UnityEngine;
using System.Collections;
using Prime31;

public class PlayerController : MonoBehaviour
{
	/// <summary>
	/// Horizontal input as a fraction: -0.66, 0 or 0.66. Update multiplies it by runSpeed to get
	/// the target x speed, for example 0.66 * 6 = 3.96 units per second.
	/// </summary>
	[HideInInspector] private float normalizedHorizontalSpeed;
	public CharacterController2D _controller;
	
	private tk2dSpriteAnimator _animator;
	private RaycastHit2D _lastControllerColliderHit;
	/// <summary>
	/// Carried between frames. After each move it is replaced by the controller's resulting
	/// velocity, so blocked motion does not build up.
	/// </summary>
	public Vector3 _velocity;
	/// <summary>
	/// Update applies only 0.8 of this value per second, so the default fall acceleration is -20
	/// units per second squared.
	/// </summary>
	public float gravity = -25f;
	public float runSpeed = 6f;
	/// <summary>
	/// Lerp rates used on the ground and in the air. With groundDamping 2 at 60 fps, each frame
	/// closes about 3.3% of the gap to the target speed.
	/// </summary>
	public float groundDamping = 2f;
	public float inAirDamping = 5f;
	/// <summary>
	/// Feeds every jump-speed formula. Power changes in this class set it to 1.2, which lowers a
	/// normal jump from sqrt(90) ≈ 9.49 to sqrt(54) ≈ 7.35 units per second.
	/// </summary>
	public float jumpHeight = 2f;
	/// <summary>
	/// The left world x the player may not cross. It is recomputed only when the camera advances.
	/// </summary>
	private float postLeftCamera_Cache;
	/// <summary>
	/// The fall-death height, computed once in Awake. Below it the player dies unless a pipe exit
	/// is running.
	/// </summary>
	private float postPlayer_DieY;

	/// <summary>
	/// Short invulnerability after shrinking from super. Enemy contact is ignored while it is true.
	/// </summary>
	private bool baovePlayer;
	/// <summary>
	/// Once true, Update skips all movement and only plays the death animation and starts a
	/// coroutine each frame.
	/// </summary>
	public bool playerDie;

	/// <summary>
	/// Shot cooldown gate. It is cleared on each shot and restored 0.268 s later by
	/// ReadyShootAgain.
	/// </summary>
	private bool readyShootAgain = true;
	public GameObject bullet_Obj;

	private float yLineCastChange;
	/// <summary>
	/// True while the shoot button is held. Update then plays a shooting animation after the
	/// movement animation, overriding it.
	/// </summary>
	private bool isShoot;
	/// <summary>
	/// Set when the boosted jump has fired during the current jump press, so holding or tapping
	/// cannot trigger it twice. Jump release clears it.
	/// </summary>
	private bool isPlayerJumpX2;
	/// <summary>
	/// Permits the held-jump boost. It is set by a grounded press and cleared by release, by either
	/// boost, or by a head bump.
	/// </summary>
	public bool isOkPressX2;
	/// <summary>
	/// Counts onPressed callbacks during one jump press. The boost fires only on the twelfth one.
	/// </summary>
	private int timePressJump;
	/// <summary>
	/// When not null, its MatCongController decides whether Right or Down enters a pipe.
	/// </summary>
	public GameObject matCongTrigger;
	/// <summary>
	/// Set when a pipe entry starts, which turns off fall death while the rigidbody carries the
	/// player below the death line.
	/// </summary>
	private bool isTriggerMatCong;
	public GameObject shieldObj;
	/// <summary>
	/// The double-tap window. A grounded press opens it, and a second press while it is open gives
	/// a big jump.
	/// </summary>
	private bool jumpX2ClickDup;

	/// <summary>
	/// Runs before Start, so MainScene.Instance must already exist here. Subscribes to the
	/// controller's collision and trigger events.
	/// </summary>
	void Awake ()
	{
		postPlayer_DieY = MainScene.Instance.postLeftCamera.localPosition.y + MainScene.Instance.cameraObj.localPosition.y - 0.5f;
		
		_animator = GetComponent<tk2dSpriteAnimator> ();
		_controller = GetComponent<CharacterController2D> ();

		_controller.onControllerCollidedEvent += onControllerCollider;
		_controller.onTriggerEnterEvent += onTriggerEnterEvent;
		_controller.onTriggerExitEvent += onTriggerExitEvent;

	}

	void Start()
	{
		// The initial left clamp uses a 0.198 offset from the camera's left marker. Later updates
		// in Update use 0.1.
		postLeftCamera_Cache = MainScene.Instance.postLeftCamera.localPosition.x + MainScene.Instance.cameraObj.localPosition.x + 0.198f;
		// Press and release are wired separately for each button. The release handlers clear the
		// flags that Update polls.
		MainScene.Instance.btn_PlayerLeft.onDown.AddListener(Btn_PlayerLeftDown);
		MainScene.Instance.btn_PlayerRight.onDown.AddListener(Btn_PlayerRightDown);
		MainScene.Instance.btn_PlayerJump.onDown.AddListener(Btn_PlayerJumpDown);
		MainScene.Instance.btn_PlayerDown.onDown.AddListener(Btn_PlayerDownDown);
		MainScene.Instance.btn_PlayerShoot.onDown.AddListener(Btn_PlayerShootDown);

		MainScene.Instance.btn_PlayerLeft.onUp.AddListener(Btn_PlayerLeftUp);
		MainScene.Instance.btn_PlayerRight.onUp.AddListener(Btn_PlayerRightUp);	
		MainScene.Instance.btn_PlayerJump.onUp.AddListener(Btn_PlayerJumptUp);
		// onPressed drives the hold-to-boost jump through the timePressJump counter.
		MainScene.Instance.btn_PlayerJump.onPressed.AddListener(Btn_PlayerJumpPress);
		MainScene.Instance.btn_PlayerDown.onUp.AddListener(Btn_PlayerDownUp);
		MainScene.Instance.btn_PlayerShoot.onUp.AddListener(Btn_PlayerShootUp);

	}
	
	/// <summary>
	/// Returns early for hits from directly below (normal.y exactly 1). No other case does anything
	/// either.
	/// </summary>
	void onControllerCollider( RaycastHit2D hit )
	{
		if(hit.normal.y == 1f )
		{
			return;
		}
	}


	void onTriggerEnterEvent( Collider2D col )
	{
	}


	void onTriggerExitEvent( Collider2D col )
	{
	}


	/// <summary>
	/// Handles pickups and contacts by comparing the collider tag with strings from EncryptManager.
	/// Most branches award 1000 score text at the item, destroy it, and parent an effect at the
	/// player's origin.
	/// </summary>
	void OnTriggerEnter2D(Collider2D col)
	{
		if(col.tag == EncryptManager.getInstance().decode("LAADLSUHBh4ODA0="))
		{
			// Super Mario
			PriraDor.SoundManager.ToSupper();
			GameContex.isSupperMario = true;
			// Lifts the player 0.06 units, presumably so the taller sprite does not start inside
			// the ground.
			transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + 0.06f, 0);
			MainScene.Instance.InstanceTextScore(1000, col.transform.position);
			_animator.Play (EncryptManager.getInstance().decode("Eg0PCxAdNgMcCBIEHC0fGgQA"));
			jumpHeight = 1.2f;
			Destroy(col.gameObject);

			// Instance effect 
			GameObject ins = (GameObject)Instantiate(MainScene.Instance.effectAnItem, Vector3.zero, Quaternion.identity);
			Transform trans_Ins = ins.transform;
			trans_Ins.parent = this.transform;
			trans_Ins.localPosition = Vector3.zero;
		}

		else if(col.tag == EncryptManager.getInstance().decode("Kg4P"))
		{
			// Shooting mario
			if(GameContex.isSupperMario)
			{
				PriraDor.SoundManager.Trigger_Item();
				GameContex.isShooting = true;
				MainScene.Instance.InstanceTextScore(1000, col.transform.position);
				_animator.Play (EncryptManager.getInstance().decode("ABQCHhAbNhocFRI="));
			}
			else
			{
				//super mario.
				PriraDor.SoundManager.ToSupper();
				GameContex.isSupperMario = true;
				transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + 0.05f, 0);
				MainScene.Instance.InstanceTextScore(1000, col.transform.position);
				_animator.Play (EncryptManager.getInstance().decode("Eg0PCxAdNgMcCBIEHC0fGgQA"));
				jumpHeight = 1.2f;
			}

			Destroy(col.gameObject);
		
			// Instance effect 
			GameObject ins = (GameObject)Instantiate(MainScene.Instance.effectAnItem, Vector3.zero, Quaternion.identity);
			Transform trans_Ins = ins.transform;
			trans_Ins.parent = this.transform;
			trans_Ins.localPosition = Vector3.zero;
		}

		else if(col.tag == EncryptManager.getInstance().decode("MQAB"))
		{
			PriraDor.SoundManager.Trigger_Item();
			// Turns on shield state. Both the trigger branch and the linecasts then kill enemies
			// instead of hurting the player.
			GameContex.isShield = true;
			MainScene.Instance.InstanceTextScore(1000, col.transform.position);
			_animator.Play (EncryptManager.getInstance().decode("ERUPACoFHB0Z"));
			Destroy(col.gameObject);

			transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + 0.05f, 0);
			StartCoroutine(EncryptManager.getInstance().decode("MAQDHQMKOhgAHQ4FPQYUHQ=="));

			// Instance effect 
			GameObject ins = (GameObject)Instantiate(MainScene.Instance.effectAnItem, Vector3.zero, Quaternion.identity);
			Transform trans_Ins = ins.transform;
			trans_Ins.parent = this.transform;
			trans_Ins.localPosition = Vector3.zero;
		}
		else if(col.tag == EncryptManager.getInstance().decode("IQ4aMRo="))
		{
			// Mo co.
			PriraDor.SoundManager.KeoCo();
			// Finds the pole object by a name prefix plus the current level number, so a level
			// whose object is missing makes go null.
			GameObject go = GameObject.Find(EncryptManager.getInstance().decode("LgAtHTkKHxUF") + GameContex.curLevel);
			go.GetComponent<CotCoControler>().LaCo_MoveDown();
			StartCoroutine(EncryptManager.getInstance().decode("Mg0PCxAdPhkH"));
			// Queues the following level. The pipe buttons set nextLevel from MatCongController
			// instead.
			GameContex.nextLevel = GameContex.curLevel + 1;
		}

		else if(col.tag == EncryptManager.getInstance().decode("Kg4PMxs7ARkd") ||
		        col.tag == EncryptManager.getInstance().decode("IBQCHhAbLB4MFRs="))
		{
			// nếu không có bảo vệ.. trở về bth
			if(!baovePlayer)
			{
				// Nếu ăn Star bảo vệ -> chỉ hủy gọn quái vật lại
				if(GameContex.isShield)
				{
					col.gameObject.GetComponent<EnemyHoaController>().EnemyHoa_Die();
				}
				else
				{
					// Any unshielded hit removes shooting first. Super then shrinks to small with
					// invulnerability, and small dies.
					GameContex.isShooting = false;
					// super ahihi
					if(GameContex.isSupperMario)
					{
						_animator.Play (EncryptManager.getInstance().decode("Eg0PCxAdNh0AFgs+BxYZCg=="));
						GameContex.isSupperMario = false;
						transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + 0.05f, 0);
						PriraDor.SoundManager.ToSmall();
						jumpHeight = 1.2f;
						// This flag, with shieldObj shown by the next lines, starts the
						// invulnerability that Finish_BaoVe ends.
						baovePlayer = true;

						// shield obj to active true
						shieldObj.SetActive(true);
						StartCoroutine(EncryptManager.getInstance().decode("JAgAGwYHNjIIFzQE"));
					}
					else
					{
						// die
						GetComponent<BoxCollider2D>().enabled = false;
						GetComponent<tk2dSprite>().SortingOrder = 5;
						playerDie = true;
						Destroy(_controller);
						GetComponent<Rigidbody2D>().isKinematic = false;
						GetComponent<Rigidbody2D>().gravityScale = 1f;
						GetComponent<Rigidbody2D>().AddForce(new Vector2(5f, 6f));
						GetComponent<Rigidbody2D>().velocity = new Vector2(1f, 3f);
						GetComponent<Rigidbody2D>().AddTorque(-26f);
					}
				}
			}
		}
	}

	/// <summary>
	/// Ends post-hit invulnerability 1 s after it starts. It hides shieldObj and clears
	/// baovePlayer, so enemy contact hurts again.
	/// </summary>
	IEnumerator Finish_BaoVe()
	{
		yield return new WaitForSeconds(1f);
		shieldObj.SetActive(false);
		baovePlayer = false;
	}

	void Update()
	{
		if(playerDie == false)
		{
			if(_controller.isGrounded)
			{
				// Zeroes vertical speed on the ground so gravity does not pile up while standing.
				_velocity.y = 0;
			}

			//-------------------------
			if(Input.GetKey( KeyCode.RightArrow ) || MainScene.Instance.isPlayerRight)
			{
				normalizedHorizontalSpeed = 0.66f;
				// Facing is stored as the sign of localScale.x, positive after pressing right.
				// Only the sign flips, so the size is kept.
				if( transform.localScale.x < 0.0f )
				{
					transform.localScale = new Vector3( -transform.localScale.x, transform.localScale.y, transform.localScale.z);
				}

				if(_controller.isGrounded)
				{
					// Run Right
					if(GameContex.isShield)
					{
						_animator.Play (EncryptManager.getInstance().decode("ERUPACodHB4="));
					}
					else if(GameContex.isShooting)
					{
						// Ban shoot
						_animator.Play (EncryptManager.getInstance().decode("ABQCHhAbNgIcFg=="));
					}
					else if(GameContex.isSupperMario)
					{
						// Mario to 
						_animator.Play (EncryptManager.getInstance().decode("Eg0PCxAdNgMcCBIEHC0HGgc="));
					}
					else
					{
						// Mario nho runright
						_animator.Play (EncryptManager.getInstance().decode("Eg0PCxAdNh0AFgs+HAcb"));
					}
				}
			}

			//-------------------------
			else if(Input.GetKey( KeyCode.LeftArrow ) || MainScene.Instance.isPlayerLeft)
			{
				normalizedHorizontalSpeed = -0.66f;
				if( transform.localScale.x > 0.0f )
				{
					transform.localScale = new Vector3( -transform.localScale.x, transform.localScale.y, transform.localScale.z);
				}

				if(_controller.isGrounded)
				{
					if(GameContex.isShield)
					{
						_animator.Play (EncryptManager.getInstance().decode("ERUPACodHB4="));
					}
					else if(GameContex.isShooting)
					{
						// Ban shoot
						_animator.Play (EncryptManager.getInstance().decode("ABQCHhAbNgIcFg=="));
					}
					else if(GameContex.isSupperMario)
					{
						// Mario to 
						_animator.Play (EncryptManager.getInstance().decode("Eg0PCxAdNgMcCBIEHC0HGgc="));
					}
					else
					{
						// Mario nho runright
						_animator.Play (EncryptManager.getInstance().decode("Eg0PCxAdNh0AFgs+HAcb"));
					}
				}
			}

			//-------------------------
			else
			{
				normalizedHorizontalSpeed = 0;
				if(_controller.isGrounded)
				{
					// Stops sliding at once on the ground. In the air the Lerp below keeps
					// momentum instead.
					_velocity.x = 0f;

					if(GameContex.isShield)
					{
						_animator.Play (EncryptManager.getInstance().decode("ERUPACoGDRwM"));
					}
					else if(GameContex.isShooting)
					{
						// Ban shoot
						_animator.Play (EncryptManager.getInstance().decode("ABQCHhAbNhkNFAc="));
					}
					else if(GameContex.isSupperMario)
					{
						// Mario to 
						_animator.Play (EncryptManager.getInstance().decode("Eg0PCxAdNgMcCBIEHC0cCwUV"));
					}
					else
					{
						// Mario default
						_animator.Play (EncryptManager.getInstance().decode("Eg0PCxAdNh0AFgs+BxYZCg=="));
					}
				}
			}


			if(isShoot)
			{
				// Ban shoot
				_animator.Play (EncryptManager.getInstance().decode("ABQCHhAbNgMBFw0V"));
			}
			//-------------------------
			if(_controller.isGrounded && Input.GetKeyDown( KeyCode.UpArrow ) || _controller.isGrounded && MainScene.Instance.isPlayerJump)
			{
				// For example, jumpHeight 2 and gravity -25 give sqrt(90) ≈ 9.49 units per second.
				// Against the 0.8-scaled gravity this rises about 1.125 × jumpHeight, or 2.25
				// units.
				_velocity.y = Mathf.Sqrt(1.8f * jumpHeight * -gravity);

				if(GameContex.isShield)
				{
					_animator.Play (EncryptManager.getInstance().decode("ERUPACoFHB0Z"));
				}
				else if(GameContex.isShooting)
				{
					// Ban shoot
					_animator.Play (EncryptManager.getInstance().decode("ABQCHhAbNhocFRI="));
				}
				else if(GameContex.isSupperMario)
				{
					// Mario to 
					_animator.Play (EncryptManager.getInstance().decode("Eg0PCxAdNgMcCBIEHC0fGgQA"));
				}
				else
				{
					// Mario default
					_animator.Play (EncryptManager.getInstance().decode("Eg0PCxAdNh0AFgs+BAcYHw=="));
				}

				MainScene.Instance.isPlayerJump = false;
			}
			//---------------------
			var smoothedMovementFactor = _controller.isGrounded ? groundDamping : inAirDamping;
			// Eases x speed toward the target, for example 0 toward 3.96 by a factor of deltaTime
			// × 2 on the ground. A held direction therefore ramps up instead of snapping.
			_velocity.x = Mathf.Lerp( _velocity.x, normalizedHorizontalSpeed * runSpeed, Time.deltaTime * smoothedMovementFactor );

			// Đi xuống nặng hơn... bình thường
			_velocity.y += gravity * 0.8f * Time.deltaTime;

			// Drop-through. Right after grounding, y is about -20 × 0.0167 ≈ -0.33 at 60 fps.
			// Tripling it to -1 while ignoring one-way platforms pushes the player through such a
			// platform.
			if( _controller.isGrounded && Input.GetKey( KeyCode.DownArrow ))
			{
				_velocity.y *= 3f;
				_controller.ignoreOneWayPlatformsThisFrame = true;
			}
			_controller.move(_velocity * Time.deltaTime);

			// The camera only follows rightward, and only once the player passes its x. Each
			// advance moves the left clamp with it, so the player can never walk back off screen.
			if(normalizedHorizontalSpeed >= 0)
			{
				if(gameObject.transform.localPosition.x >= MainScene.Instance.cameraObj.localPosition.x)
				{
					// Keeps z at -10 so the camera stays in front of the 2D scene.
					MainScene.Instance.cameraObj.localPosition = new Vector3(gameObject.transform.localPosition.x, MainScene.Instance.cameraObj.localPosition.y, -10f);
					postLeftCamera_Cache = MainScene.Instance.postLeftCamera.localPosition.x + MainScene.Instance.cameraObj.localPosition.x + 0.1f;
				}
			}
			
			if(gameObject.transform.localPosition.x < postLeftCamera_Cache)
			{
				gameObject.transform.localPosition = new Vector3(postLeftCamera_Cache, gameObject.transform.localPosition.y, 0);
			}

			// Adopts the controller's post-collision velocity, which is zero along any blocked
			// axis.
			_velocity = _controller.velocity;

			if(transform.localPosition.y < postPlayer_DieY && !isTriggerMatCong)
			{
				playerDie = true;
			}


			// Khi Player bị die!!!
			for(int g = -1; g < 2; g++)
			{
				RaycastHit2D hit_NenDOanXaPlayer = Physics2D.Linecast(new Vector2(transform.position.x - (0.126f * g), transform.position.y + 0.21f), 
				                                 new Vector2(transform.position.x - (0.126f * g), transform.position.y - 0.438f),
				                                      MainScene.Instance.layerEnemy);
				Debug.DrawLine(new Vector2(transform.position.x - (0.126f * g), transform.position.y + 0.21f), 
				               new Vector2(transform.position.x - (0.126f * g), transform.position.y - 0.438f), Color.blue);
				if(hit_NenDOanXaPlayer && hit_NenDOanXaPlayer.collider != null)
				{
					// On layer 14 with the matching tag, a stomp counts when airborne onto a live
					// enemy, or on any contact with an enemy already marked dead. Matched rays
					// skip the layer 11 check through continue.
					if(hit_NenDOanXaPlayer.collider.transform.gameObject.layer == 14 && 
					   hit_NenDOanXaPlayer.collider.transform.gameObject.tag == EncryptManager.getInstance().decode("CgQPFioKBxUEAQ=="))
					{
						// Hitttt Gumba, turtle
						if(!_controller.isGrounded && hit_NenDOanXaPlayer.collider.transform.parent.GetComponent<EnemyController>().enemyDie == false ||
						   hit_NenDOanXaPlayer.collider.transform.parent.GetComponent<EnemyController>().enemyDie == true)
						{
							if(!GameContex.isShield && !baovePlayer)
							{
								if(hit_NenDOanXaPlayer && hit_NenDOanXaPlayer.collider != null)
								{
									// Nên đoán rằng va chạm với enemy Gumba or Turle
									// 1 lần nhấn bật lên
									if(!_controller.isGrounded && hit_NenDOanXaPlayer.collider.transform.parent.GetComponent<EnemyController>().enemyDie == false ||
									   hit_NenDOanXaPlayer.collider.transform.parent.GetComponent<EnemyController>().enemyDie == true)
									{
										// A small bounce, sqrt(0.268 × 2 × 25) ≈ 3.66 units per
										// second at jumpHeight 2. It is applied with an immediate
										// extra move so the player leaves the enemy before the
										// next ray.
										_velocity.y = Mathf.Sqrt(0.268f * jumpHeight * -gravity);
										_controller.move(_velocity * Time.deltaTime);
										if(!playerDie)
										{
											// Run sang phai
											if(transform.localScale.x < 0.0f)
											{
												// Passes the facing to EnemyDie: true when
												// localScale.x is negative, meaning facing left.
												hit_NenDOanXaPlayer.collider.transform.parent.GetComponent<EnemyController>().EnemyDie(true);
											}
											// Run sang trai
											else
											{
												hit_NenDOanXaPlayer.collider.transform.parent.GetComponent<EnemyController>().EnemyDie(false);
											}
										}
									}
								}
							}
							// Shield
							// Nếu đang đứng xuống -> va chạm quái vật mà shield true
							else if(GameContex.isShield)
							{
								hit_NenDOanXaPlayer.collider.transform.parent.GetComponent<EnemyController>().EnemyDie_TriggerHead();
							}
							continue;
						}
					}
			
					// Enemy nhung co Collider chinh -> like FlyBird
					if(hit_NenDOanXaPlayer.collider.transform.gameObject.layer == 11) 
					{
						if(hit_NenDOanXaPlayer.collider.transform.gameObject.tag == EncryptManager.getInstance().decode("Jw8LHww=") ||
						   hit_NenDOanXaPlayer.collider.transform.gameObject.tag == EncryptManager.getInstance().decode("Jw8LHwxd"))
						{
							// Nếu đang đứng xuống -> va chạm quái vật mà shield true
							if(GameContex.isShield)
							{
								hit_NenDOanXaPlayer.collider.transform.gameObject.GetComponent<EnemyController>().EnemyDie_TriggerHead();
							}

							// Nếu chạm quái vật chưa bị tiêu diệt mà player chưa được bảo vệ!
							if(!baovePlayer && !hit_NenDOanXaPlayer.collider.transform.gameObject.GetComponent<EnemyController>().enemyDie)
							{
								GameContex.isShooting = false;
								// SuperMario
								if(GameContex.isSupperMario)
								{
									_animator.Play (EncryptManager.getInstance().decode("Eg0PCxAdNh0AFgs+BxYZCg=="));
									PriraDor.SoundManager.ToSmall();
									GameContex.isSupperMario = false;
									jumpHeight = 1.2f;
									baovePlayer = true;
									
									// Show shieldObj
									shieldObj.SetActive(true);
									StartCoroutine(EncryptManager.getInstance().decode("JAgAGwYHNjIIFzQE"));
								}
								else
								{
									// Chết!!!
									if(!hit_NenDOanXaPlayer.collider.transform.gameObject.GetComponent<EnemyController>().enemyDie)
									{
										playerDie = true;
										GetComponent<BoxCollider2D>().enabled = false;
										GetComponent<tk2dSprite>().SortingOrder = 5;
										Destroy(_controller);
										GetComponent<Rigidbody2D>().isKinematic = false;
										GetComponent<Rigidbody2D>().gravityScale = 1f;
										GetComponent<Rigidbody2D>().AddForce(new Vector2(5f, 6f));
										GetComponent<Rigidbody2D>().velocity = new Vector2(1f, 3f);
										GetComponent<Rigidbody2D>().AddTorque(-26f);
									}
								}
							}
						}
					}
				}
			}

			// Trigger Head
			for(int g = -1; g < 2; g++)
			{
				float yCheck;
				if(g == -1)
				{
					yCheck = 0.31f;
				}
				else
				{
					yCheck = 0.2898f;
				}

				float changXRight_Left_Middle;
				if(g == -1)
				{
					changXRight_Left_Middle = 0f;
				}
				else if(g == 0)
				{
					changXRight_Left_Middle = 0.155f;
				}
				else
				{
					changXRight_Left_Middle = -0.155f;
				}

				Debug.DrawLine(new Vector3(transform.position.x + changXRight_Left_Middle, transform.position.y + yCheck), 
				               new Vector3(transform.position.x + changXRight_Left_Middle, transform.position.y + 0.18f), Color.white);

				RaycastHit2D hit_NenDOanXaPlayerTriggerHead = Physics2D.Linecast(new Vector3(transform.position.x + changXRight_Left_Middle, transform.position.y + yCheck), 
				                                                                 new Vector3(transform.position.x + changXRight_Left_Middle, transform.position.y + 0.11f),
				                                                      MainScene.Instance.mask_HeadTrigger);
				if(hit_NenDOanXaPlayerTriggerHead.collider != null &&
				   hit_NenDOanXaPlayerTriggerHead.collider.transform.gameObject.tag == EncryptManager.getInstance().decode("IBMHER4="))
				{
					// Any brick contact cancels both jump boosts, so a head bump cannot be
					// followed by a big jump.
					isOkPressX2 = false;
					jumpX2ClickDup = false;
					// readyHead is a shared gate. Once cleared here, other rays and frames cannot
					// bump again until ReadyHead sets it back 0.38 s later.
					if(MainScene.Instance.readyHead)
					{
						// Khi trigger vao bottom cua item -> ko cho player chay nua!!!
						_velocity.x = 0f;

						// After the bump, an enemy standing on a brick that still has items is
						// killed. An item resting on it has its horizontal direction changed.
						hit_NenDOanXaPlayerTriggerHead.collider.transform.gameObject.GetComponent<Brick_Item_Controller>().TriggerHead();

						// Check if obj nam on item -> Collider != null -> move change
						if(!hit_NenDOanXaPlayerTriggerHead.collider.transform.gameObject.GetComponent<Brick_Item_Controller>().het_item)
						{
							if(hit_NenDOanXaPlayerTriggerHead.collider.transform.gameObject.GetComponent<Brick_Item_Controller>().enemyOnBrick != null)
							{
								hit_NenDOanXaPlayerTriggerHead.collider.transform.gameObject.GetComponent<Brick_Item_Controller>().enemyOnBrick.GetComponent<EnemyController>().EnemyDie_TriggerHead();
							}

							if(hit_NenDOanXaPlayerTriggerHead.collider.transform.gameObject.GetComponent<Brick_Item_Controller>().namOnBrick != null)
							{
								hit_NenDOanXaPlayerTriggerHead.collider.transform.gameObject.GetComponent<Brick_Item_Controller>().namOnBrick.GetComponent<Item_Nam_Controller>().Change_normalizedHorizontalSpeed();
							}
						}
	
						MainScene.Instance.readyHead = false;
						StartCoroutine(EncryptManager.getInstance().decode("MAQPFgwnDBEN"));
					}
				}
			}
		}
		else
		{
			// Runs every frame once playerDie is set. The started coroutines must therefore put up
			// with repeated starts, as PlayerDie does with its isStopClick check.
			_animator.Play (EncryptManager.getInstance().decode("Eg0PCxAdNh0AFgs+ChsQ"));
			StartCoroutine(EncryptManager.getInstance().decode("Mg0PCxAdLRkM"));
		}
	}

	IEnumerator ReadyHead()
	{
		yield return new WaitForSeconds(0.38f);
		MainScene.Instance.readyHead = true;
	}

	/// <summary>
	/// After 15 s it starts a follow-up coroutine, then plays the idle animation for the remaining
	/// power level, with shooting over super over small.
	/// </summary>
	IEnumerator RemoveShieldStar()
	{
		yield return new WaitForSeconds(15f);
		StartCoroutine(EncryptManager.getInstance().decode("MQkHFxkLOgQICj01ATQUAxoV"));

		if(GameContex.isShooting)
		{
			_animator.Play (EncryptManager.getInstance().decode("ABQCHhAbNhkNFAc="));
		}
		else if(GameContex.isSupperMario)
		{
			_animator.Play (EncryptManager.getInstance().decode("Eg0PCxAdNgMcCBIEHC0cCwUV"));
		}
		else
		{
			_animator.Play (EncryptManager.getInstance().decode("Eg0PCxAdNh0AFgs+BxYZCg=="));
		}
	}

	IEnumerator ShieldStar_ToFalse()
	{
		yield return new WaitForSeconds(1f);

		// Clearing isShield ends shield-kill behaviour and the shield animations in Update.
		GameContex.isShield = false;
	}

	/// <summary>
	/// Input is ignored while isStopClick is set, which covers death, win and pipe travel.
	/// </summary>
	public void Btn_PlayerLeftDown()
	{
		if(!MainScene.Instance.isStopClick)
		{
			MainScene.Instance.isPlayerLeft = true;
			PriraDor.SoundManager.PlayClickButton();
		}
	}
	public void Btn_PlayerLeftUp()
	{
		MainScene.Instance.isPlayerLeft = false;
	}
	
	public void Btn_PlayerRightDown()
	{
		if(!MainScene.Instance.isStopClick)
		{
			PriraDor.SoundManager.PlayClickButton();

			MainScene.Instance.isPlayerRight = true;



			// Pressing Right while in a horizontal pipe's trigger enters it, queues its level and
			// locks further input.
			if(matCongTrigger != null && matCongTrigger.GetComponent<MatCongController>().isNgang)
			{
				PlayerTrigger_CongNgang();
				GameContex.nextLevel = matCongTrigger.GetComponent<MatCongController>().numLevelNext;
				MainScene.Instance.isStopClick = true;
			}
		}
	}
	public void Btn_PlayerRightUp()
	{
		MainScene.Instance.isPlayerRight = false;
	}

	
	public void Btn_PlayerDownDown()
	{
		if(!MainScene.Instance.isStopClick)
		{
			PriraDor.SoundManager.PlayClickButton();

			// The same entry logic as Right, but only for a vertical pipe.
			if(matCongTrigger != null && matCongTrigger.GetComponent<MatCongController>().isDoc)
			{
				PlayerTrigger_CongDoc();
				GameContex.nextLevel = matCongTrigger.GetComponent<MatCongController>().numLevelNext;
				MainScene.Instance.isStopClick = true;
			}
		}
	}

	public void Btn_PlayerDownUp()
	{
		MainScene.Instance.isPlayerRight = false;
	}

	// single tab -> nho. like mario
	// 2x click -> mao like more force
	public void Btn_PlayerJumpDown()
	{
		if(!MainScene.Instance.isStopClick)
		{
			// Dual click!!!
			if(jumpX2ClickDup)
			{
				_velocity.y = Mathf.Sqrt(2.1383998f * -gravity);
				// Adds one frame of gravity right away, as Update would.
				_velocity.y += gravity * 0.8f * Time.deltaTime;
				isPlayerJumpX2 = true;
				isOkPressX2 = false;

				PriraDor.SoundManager.BigJump();
				jumpX2ClickDup = false;
			}

			// Single Click!!
			if(_controller.isGrounded)
			{
				isOkPressX2 = true;
				jumpX2ClickDup = true;
				// Starts a coroutine by name. ReadyJumpX2Again closes the window after 0.268 s.
				StartCoroutine(EncryptManager.getInstance().decode("MAQPFgwlHB0ZIFAgCRMcAQ=="));
				PriraDor.SoundManager.Jump();
			}
			// Always sets the jump flag, but Update honours it only while grounded.
			MainScene.Instance.isPlayerJump = true;
		}
	}

	IEnumerator ReadyJumpX2Again()
	{
		yield return new WaitForSeconds(0.268f);
		jumpX2ClickDup = false;
	}

	/// <summary>
	/// Called repeatedly while the jump button is held. The twelfth call after a grounded press
	/// gives a boost of sqrt(2.0484 × 25) ≈ 7.16 units per second, unless a boost already fired.
	/// </summary>
	public void Btn_PlayerJumpPress()
	{
		timePressJump ++;
		if(!MainScene.Instance.isStopClick && timePressJump == 12 && !isPlayerJumpX2 && isOkPressX2)
		{
			_velocity.y = Mathf.Sqrt( 2.0484f * -gravity);
			_velocity.y += gravity * 0.8f * Time.deltaTime;
			isPlayerJumpX2 = true;
			isOkPressX2 = false;
			PriraDor.SoundManager.BigJump();
		}
	}

	public void Btn_PlayerJumptUp()
	{
		// Release resets the whole hold-jump state, so the next press starts counting from zero.
		isOkPressX2 = false;
		MainScene.Instance.isPlayerJump = false;
		isPlayerJumpX2 = false;
		timePressJump = 0;
	}
	
	/// <summary>
	/// Fires only in shooting state and outside the cooldown. The bullet spawns 0.2 ahead on the
	/// facing side and 0.16 below centre, with speed ±0.68 following the sign of localScale.x.
	/// </summary>
	public void Btn_PlayerShootDown()
	{
		// Shoot banh
		if(!MainScene.Instance.isStopClick && GameContex.isShooting && readyShootAgain)
		{
			GameObject ins = (GameObject)Instantiate(bullet_Obj, Vector3.zero, Quaternion.identity);
			Transform trans_Ins = ins.transform;
			PriraDor.SoundManager.PlayerShoot();
			
			isShoot = true;
			// Sang phai
			if(transform.localScale.x < 0.0f)
			{
				ins.GetComponent<BulletPlayer_Controller>().normalizedHorizontalSpeed = -0.68f;
				trans_Ins.localPosition = new Vector3(transform.localPosition.x - 0.2f, transform.localPosition.y - 0.16f, 0);
			}
			else
			{
				ins.GetComponent<BulletPlayer_Controller>().normalizedHorizontalSpeed = 0.68f;
				trans_Ins.localPosition = new Vector3(transform.localPosition.x + 0.2f, transform.localPosition.y - 0.16f, 0);
			}
			// The bullet is parented after its localPosition is set. At that moment it has no
			// parent, so the value is a world position that Unity keeps when reparenting.
			trans_Ins.parent = MainScene.Instance.Ins_Obj_Parent.transform;

			readyShootAgain = false;
			StartCoroutine(EncryptManager.getInstance().decode("MAQPFgw8AR8GDCMGDxsb"));
		}
	}

	public void Btn_PlayerShootUp()
	{
		isShoot = false;
	}
	
	IEnumerator ReadyShootAgain()
	{
		yield return new WaitForSeconds(0.268f);
		readyShootAgain = true;
	}

	/// <summary>
	/// The isStopClick check means only the first start of this coroutine does anything. Later
	/// starts from Update's death branch return at once.
	/// </summary>
	IEnumerator PlayerDie()
	{
		if(!MainScene.Instance.isStopClick)
		{
			MainScene.Instance.isStopClick = true;
			StartCoroutine(EncryptManager.getInstance().decode("MQkBBTcGDjIIFgwEHDMRAgYU"));

			// One life is lost per death. Going below zero is a game over, which resets the level,
			// coins, score and lives to 6 before the scene reloads.
			GameContex.numLifes -= 1;
			// Chết -> bị quái đụng
			GameContex.isSupperMario = false;
			GameContex.isShooting = false;
			GameContex.isShield = false;
			Debug.LogError(EncryptManager.getInstance().decode("JQADFzYABwQMAEwPGx85Bg8VGlg=") + GameContex.numLifes);
			if(GameContex.numLifes < 0)
			{
				PriraDor.SoundManager.GameOver();

				GameContex.curLevel = 1;
				GameContex.numCoin = 0;
				GameContex.numScore = 0;
				GameContex.numLifes = 6;
			}
			else
			{
				PriraDor.SoundManager.PlayerDie();
			}

			yield return new WaitForSeconds(1.6f);
			Application.LoadLevel(EncryptManager.getInstance().decode("MAQPFgw="));
		}
	}

	IEnumerator ShowBigBannerAdmod()
	{
		yield return new WaitForSeconds(0.6f);
		// The banner shows only when numTime is under 181.
		if(MainScene.Instance.numTime < 181)
		{
			ShowAdmob.Instance.ShowBigBanner();
		}
	}

	IEnumerator PlayerWin()
	{
		// Locks input, shows the win effect, then after 1.6 s shows the popup and hides the
		// movement buttons.
		MainScene.Instance.isStopClick = true;
		MainScene.Instance.effectWinObj.SetActive(true);
		yield return new WaitForSeconds(1.6f);
		MainScene.Instance.popupWin.SetActive(true);
		MainScene.Instance.moveButton_Parent.SetActive(false);
	}

	/// <summary>
	/// Starts a horizontal pipe entry by handing the body to the rigidbody with gravity and
	/// disabling the collider. Sorting order 0 is used where death uses 5. It then starts two
	/// coroutines by name.
	/// </summary>
	public void PlayerTrigger_CongNgang()
	{
		isTriggerMatCong = true;

		GetComponent<BoxCollider2D>().enabled = false;
		GetComponent<tk2dSprite>().SortingOrder = 0;
		Destroy(_controller);

		GetComponent<Rigidbody2D>().isKinematic = false;
		GetComponent<Rigidbody2D>().gravityScale = 1f;

		StartCoroutine(EncryptManager.getInstance().decode("Mg0PCxAdNj0GDgciARwSIQ4RBx8="));
		StartCoroutine(EncryptManager.getInstance().decode("Mg0PCxAdPhkH"));
	}

	/// <summary>
	/// Slides right 0.022 units every 0.008 s or more, until 1 unit past the start. That takes 46
	/// steps and ends at 1.012.
	/// </summary>
	IEnumerator Player_MoveCongNgang()
	{
		float posAdd = 0.022f;
		float posAddMax = transform.localPosition.x + 1f;

		while(true)
		{
			yield return new WaitForSeconds(0.008f);

			transform.localPosition = new Vector3(transform.localPosition.x + posAdd, transform.localPosition.y, 0);
			if(transform.localPosition.x >= posAddMax)
			{
				break;
			}
		}
	}

	/// <summary>
	/// The vertical-pipe version of PlayerTrigger_CongNgang. Only the first coroutine name differs.
	/// </summary>
	public void PlayerTrigger_CongDoc()
	{
		isTriggerMatCong = true;
		
		GetComponent<BoxCollider2D>().enabled = false;
		GetComponent<tk2dSprite>().SortingOrder = 0;
		Destroy(_controller);
		
		GetComponent<Rigidbody2D>().isKinematic = false;
		GetComponent<Rigidbody2D>().gravityScale = 1f;
		
		StartCoroutine(EncryptManager.getInstance().decode("Mg0PCxAdNj0GDgciARwSKwYT"));
		StartCoroutine(EncryptManager.getInstance().decode("Mg0PCxAdPhkH"));
	}
	
	/// <summary>
	/// Sinks 0.022 units per step until 1 unit below the start, again 46 steps, while gravity also
	/// acts on the now-dynamic rigidbody.
	/// </summary>
	IEnumerator Player_MoveCongDoc()
	{
		float posAdd = 0.022f;
		float posAddMax = transform.localPosition.y - 1f;
		
		while(true)
		{
			yield return new WaitForSeconds(0.008f);
			
			transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y - posAdd, 0);
			if(transform.localPosition.y <= posAddMax)
			{
				break;
			}
		}
	}
}
