/*
 * Runs one enemy of four kinds chosen by typeEnemy. The enemy waits until the camera's right edge
 * comes near, then moves each frame through the Prime31 CharacterController2D, turning at ledges
 * or brick walls found by linecasts. Enemy3 hops with a random launch speed and Enemy1 and Enemy2
 * walk; Enemy4 gets no controller movement and moves instead by stepping its position in
 * coroutines. Death goes through EnemyDie, which dispatches by kind, or through
 * EnemyDie_TriggerHead, which swaps the controller for a tumbling rigidbody. Enemy2 uses enemyDie
 * to toggle between a stopped shell and a fast slide that kills other enemies it touches.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PriraDor;
using Prime31;


public class EnemyController : MonoBehaviour
{
    public TypeEnemy typeEnemy;
    /// <summary>
    /// Enables only the ledge probe in Update; the brick-wall probe runs regardless.
    /// </summary>
    public bool enemyCanDoiHuong;
    [HideInInspector]
    public float normalizedHorizontalSpeed;
    public float gravity = -25f;
    public float runSpeed = 6.8F;
    public float groundDamping = 20f; // how fast do we change direction? higher means faster
    public float inAirDamping = 5f;
    private CharacterController2D _controller;
    private tk2dSpriteAnimator _animator;
    private RaycastHit2D _lastControllerColliderHit;
    private Vector3 _velocity;
    private float postCamera_StartRun;
    private float postCamera_EnemyOutX;
    private float postCamera_EnemyOutY;
    /// <summary>
    /// Stays false until the camera comes near; Enemy4_StartShoot also requires it before firing.
    /// </summary>
    private bool startRun;
    /// <summary>
    /// Stops all movement in Update. For Enemy2 it also marks the shell state, which Enemy2Die
    /// flips back.
    /// </summary>
    public bool enemyDie;
    public float numScoreEnemyDie;
    /// <summary>
    /// Enemy2Die ignores hits while this is false; EnemyRuaReady sets it true again after 0.18 s.
    /// </summary>
    public bool enemyRuaReady = true;
    /// <summary>
    /// True only while Enemy2 slides; that is the only state in which it kills enemies on contact.
    /// </summary>
    private bool enemyRuaRunning;
    private bool enemyRuaIsVer2;
    /// <summary>
    /// Exclusive upper bound of the integer roll for Enemy3's hop. A value of 2 or less makes every
    /// roll 2.
    /// </summary>
    public int posEnemy3FlyMax;
    public float posEnemy4Max;
    public float posEnemy4Min;
    public float posEnemyShootMin;
    public float posEnemyShootMax;
    bool enemy4Up = true;
    /// <summary>
    /// Signed fraction of the collider width for the ledge probe at x − width·revert. It is
    /// positive while moving toward negative x, so the probe stays on the leading side. It flips
    /// together with revertBrick on every turn.
    /// </summary>
    float revert = 0.38f;
    /// <summary>
    /// 0.56 of the width reaches past the collider's half-width, so a wall is found just before
    /// contact.
    /// </summary>
    float revertBrick = 0.56f;
    public LayerMask groundMask;
    public LayerMask groundMaskBrick;
    BoxCollider2D box2d;
    private void Awake()
    {
        box2d = GetComponent<BoxCollider2D>();
        postCamera_StartRun = MainScene.Instance.postRightCamera.localPosition.x + MainScene.Instance.cameraObj.localPosition.x + 0.58f;
        _animator = GetComponent<tk2dSpriteAnimator>();
        _controller = GetComponent<CharacterController2D>();

        // listen to some events for illustration purposes
        _controller.onControllerCollidedEvent += onControllerCollider;
        _controller.onTriggerEnterEvent += onTriggerEnterEvent;
        _controller.onTriggerExitEvent += onTriggerExitEvent;

        normalizedHorizontalSpeed = -.12f;

        StartCoroutine(EncryptManager.getInstance().decode("JgQdBgcAECcBHQwuGwY="));

        // Enemy4 starts two extra coroutines at spawn. All Start/StopCoroutine calls here use
        // decoded method names, so renaming a coroutine needs the matching string re-encoded.
        if (typeEnemy == TypeEnemy.Enemy4)
        {
            StartCoroutine(EncryptManager.getInstance().decode("Jw8LHwxbNj0GDgc0Hg=="));
            StartCoroutine(EncryptManager.getInstance().decode("Jw8LHwxbNiMdGRAVPRoaAB0="));
        }

    }
    void start()
    {
    }

    void onControllerCollider(RaycastHit2D hit)
    {


        if (hit.normal.y == 1f)
        {

            return;
        }
    }


    void onTriggerEnterEvent(Collider2D col)
    {
    }


    void onTriggerExitEvent(Collider2D col)
    {

    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag(EncryptManager.getInstance().decode("IBMHER4=")))
        {
            // Records this enemy on the brick it enters. OnTriggerExit2D clears the brick only if
            // it still points here, so a later enemy's record survives when this one leaves.
            col.gameObject.GetComponent<Brick_Item_Controller>().enemyOnBrick = gameObject;
        }
        else if (col.CompareTag(EncryptManager.getInstance().decode("Jw8LHww=")) || col.CompareTag(EncryptManager.getInstance().decode("Jw8LHwxd")))
        {
            // Only a sliding Enemy2 kills; the touched object must have an EnemyController.
            if (typeEnemy == TypeEnemy.Enemy2 && enemyRuaRunning == true)
            {
                SoundManager.EnemyDie();
                col.GetComponent<EnemyController>().EnemyDie_TriggerHead();
            }
        }
    }
    void OnTriggerExit2D(Collider2D col)
    {
        if (col.CompareTag(EncryptManager.getInstance().decode("IBMHER4=")))
        {
            if (col.gameObject.GetComponent<Brick_Item_Controller>().enemyOnBrick == gameObject)
            {
                col.gameObject.GetComponent<Brick_Item_Controller>().enemyOnBrick = null;
            }
        }
    }

    void Update()
    {
        if (!enemyDie)
        {
            if (!startRun)
            {
                // The threshold lies 1.88 past the right camera marker. For example, a marker at 3
                // and a camera at 10 give 14.88, and the enemy activates once its local x is at
                // most 14.88.
                postCamera_StartRun = MainScene.Instance.postRightCamera.localPosition.x + MainScene.Instance.cameraObj.localPosition.x + 1.88f;
                if (postCamera_StartRun >= transform.localPosition.x)
                {
                    // Moves on the activation frame itself as well as on every later frame.
                    EnemyStartRun();
                    startRun = true;
                }
            }
            else
            {
                EnemyStartRun();
                //collider doi huong ria nham dam va cham
                if (enemyCanDoiHuong == true)
                {
                    // A vertical probe from centre height down 0.28 on the leading side. No
                    // groundMask collider there means a drop ahead, so the enemy turns.
                    RaycastHit2D hit1 = Physics2D.Linecast(new Vector3(transform.position.x - box2d.size.x * revert, transform.position.y), new Vector3(transform.position.x - box2d.size.x * revert, transform.position.y - .28f), groundMask);
                    if (hit1.collider == null)
                    {
                        normalizedHorizontalSpeed = -normalizedHorizontalSpeed;
                        // Mirrors the sprite by negating the x scale, and flips both probe offsets
                        // so they move to the new leading side.
                        transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
                        revertBrick *= -1;
                        revert *= -1;
                    }
                }

                // A vertical probe from 0.28 below to 0.1 above the centre, further ahead. If both
                // probes fire on one frame, the two flips cancel and the enemy keeps its
                // direction.
                RaycastHit2D hit2 = Physics2D.Linecast(new Vector3(transform.position.x - box2d.size.x * revertBrick, transform.position.y - .28f), new Vector3(transform.position.x - box2d.size.x * revertBrick, transform.position.y + 0.1f), groundMaskBrick);
                if (hit2.collider != null)
                {
                    normalizedHorizontalSpeed = -normalizedHorizontalSpeed;
                    transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
                    revertBrick *= -1;
                    revert *= -1;
                }
            }
        }
    }

    private IEnumerator DestroyWhenOut()
    {
        for (; ; )
        {
            yield return new WaitForSeconds(3.6f);
            postCamera_EnemyOutX = MainScene.Instance.postLeftCamera.localPosition.x + MainScene.Instance.cameraObj.localPosition.x - 4.38f;
            postCamera_EnemyOutY = MainScene.Instance.postLeftCamera.localPosition.y + MainScene.Instance.cameraObj.localPosition.y;
            // Either condition counts, unlike the player bullet, which needs both. This only sets
            // enemyDie, which stops movement without destroying the object.
            if (postCamera_EnemyOutX >= transform.localPosition.x || postCamera_EnemyOutY >= transform.localPosition.y)
            {
                enemyDie = true;
                break;
            }
        }
    }

    private void EnemyStartRun()
    {
        if (typeEnemy == TypeEnemy.Enemy3)
        {
            // we can only jump whilst grounded
            if (_controller.isGrounded)
            {
                // The integer Range excludes its max, so posEnemy3FlyMax 5 gives 2–4. The velocity
                // is sqrt(pos·25); pos 4 gives 10, peaking at v²/(2·25) = pos/2 = 2 units.
                var pos = UnityEngine.Random.Range(2, posEnemy3FlyMax);
                _velocity.y = Mathf.Sqrt(pos * -gravity);
            }

            // apply horizontal _velocity combined with the jump/gravity _velocity
            var smoothedMovementFactor = _controller.isGrounded ? groundDamping : inAirDamping; // how fast do we change direction?
            _velocity.x = Mathf.Lerp(_velocity.x, normalizedHorizontalSpeed * runSpeed, Time.deltaTime * smoothedMovementFactor);

            _velocity.y += gravity * Time.deltaTime;

            _controller.move(_velocity * Time.deltaTime);

            // grab our current _velocity to use as a base for all calculations
            _velocity = _controller.velocity;
        }
        else if (typeEnemy == TypeEnemy.Enemy1 || typeEnemy == TypeEnemy.Enemy2)
        {
            // apply horizontal _velocity and gravit
            if (_controller.isGrounded)
            {
                // Zeroing vertical speed on the ground keeps gravity from building up while
                // walking.
                _velocity.y = 0f;
            }

            var smoothedMovementFactor = _controller.isGrounded ? groundDamping : inAirDamping; // how fast do we change direction?
            _velocity.x = Mathf.Lerp(_velocity.x, normalizedHorizontalSpeed * runSpeed, Time.deltaTime * smoothedMovementFactor);

            _velocity.y += gravity * Time.deltaTime;

            _controller.move(_velocity * Time.deltaTime);

            // grab our current _velocity to use as a base for all calculations
            _velocity = _controller.velocity;
        }
    }
    private IEnumerator EnemyStartDestroy()
    {
        yield return new WaitForSeconds(1.1f);
        Destroy(gameObject);
    }
    public void EnemyDie_TriggerHead()
    {
        // Set first so Update stops driving the controller before it is removed.
        enemyDie = true;
        SoundManager.EnemyFly_Die();
        if (typeEnemy == TypeEnemy.Enemy1)
        {
            MainScene.Instance.InstanceTextScore(100, transform.position);
        }
        else if (typeEnemy == TypeEnemy.Enemy2)
        {
            MainScene.Instance.InstanceTextScore(200, transform.position);
        }
        else if (typeEnemy == TypeEnemy.Enemy3)
        {
            MainScene.Instance.InstanceTextScore(300, transform.position);
            _animator.Play(EncryptManager.getInstance().decode("Jw8LHwxcNjQAHQ=="));
        }
        else if (typeEnemy == TypeEnemy.Enemy4)
        {
            MainScene.Instance.InstanceTextScore(300, transform.position);
            _animator.Play(EncryptManager.getInstance().decode("Jw8LHwxbNjQAHQ=="));
            // StopCoroutine with a string stops only coroutines started with the string overload,
            // which is how these were started.
            StopCoroutine(EncryptManager.getInstance().decode("Jw8LHwxbNj0GDgc0Hg=="));
            StopCoroutine(EncryptManager.getInstance().decode("Jw8LHwxbNj0GDgclAQUb"));
        }

        // A mask with only the top bit set, so the controller collides with almost nothing until
        // its removal takes effect.
        _controller.platformMask = int.MinValue;
        transform.GetChild(0).gameObject.SetActive(false);
        GetComponent<BoxCollider2D>().enabled = false;
        GetComponent<tk2dSprite>().SortingOrder = 5;
        Destroy(_controller);
        GetComponent<Rigidbody2D>().isKinematic = false;
        GetComponent<Rigidbody2D>().gravityScale = 1f;
        // The force applies at the next physics step, on top of the (0, 1) velocity set just after
        // it. Together with the torque, this sends the body up and spinning.
        GetComponent<Rigidbody2D>().AddForce(new Vector2(15f, 26f));
        GetComponent<Rigidbody2D>().velocity = new Vector2(0f, 1f);
        GetComponent<Rigidbody2D>().AddTorque(-126f);
        StartCoroutine(EncryptManager.getInstance().decode("Jw8LHww8HREbDCYEHQYHABA="));
    }

    /// <summary>
    /// enemy2Left is used only for Enemy2 and picks the slide direction.
    /// </summary>
    public void EnemyDie(bool enemy2Left)
    {
        if (typeEnemy == TypeEnemy.Enemy1)
        {
            Enemy1Die();
        }
        else if (typeEnemy == TypeEnemy.Enemy2)
        {
            Enemy2Die(enemy2Left);
        }
        else if (typeEnemy == TypeEnemy.Enemy3)
        {
            Enemy3Die();
        }
        else if (typeEnemy == TypeEnemy.Enemy4)
        {
            Enemy4Die();
        }
    }

    public void Enemy1Die()
    {
        SoundManager.EnemyDie();
        // Disabling the collider keeps further hits from reaching this enemy.
        GetComponent<BoxCollider2D>().enabled = false;
        transform.GetChild(0).gameObject.SetActive(false);
        enemyDie = true;
        MainScene.Instance.InstanceTextScore(100, transform.position);
        _animator.Play(EncryptManager.getInstance().decode("Bw8LHwxeNh0ICFM+ChsQ"));
        StartCoroutine(EncryptManager.getInstance().decode("Jw8LHww8HREbDCYEHQYHABA="));
    }

    public void Enemy3Die()
    {
        SoundManager.EnemyFly_Die();
        GetComponent<BoxCollider2D>().enabled = false;
        transform.GetChild(0).gameObject.SetActive(false);
        enemyDie = true;
        MainScene.Instance.InstanceTextScore(300, transform.position);
        _animator.Play(EncryptManager.getInstance().decode("Jw8LHwxcNjQAHQ=="));
        StartCoroutine(EncryptManager.getInstance().decode("Jw8LHww8HREbDCYEHQYHABA="));
    }

    public void Enemy2Die(bool enemy2Left)
    {
        SoundManager.EnemyDie();
        _animator.Play(EncryptManager.getInstance().decode("Bw8LHwxdNh0ICFM+ChsQ"));
        // Debounces repeated hits for 0.18 s.
        if (enemyRuaReady == true)
        {
            enemyRuaReady = false;
            if (!enemyDie)
            {
                //kich hoat va cham an r
                transform.GetChild(0).GetComponent<BoxCollider2D>().offset = new Vector2(0f, -0.1f);
                transform.GetChild(0).GetComponent<BoxCollider2D>().size = new Vector2(0.48f, 0.48f);

                enemyDie = true;
                enemyRuaRunning = false;
                enemyRuaIsVer2 = true;
            }
            else if (enemyDie)
            {
                // Kicking the shell starts a slide at runSpeed 32, which is ±3.84 units per
                // second.
                StartCoroutine(EncryptManager.getInstance().decode("IQkPHBIKKx8ROw0NAhsRChs="));

                enemyDie = false;
                enemyRuaRunning = true;
                runSpeed = 32f;

                // Forces the direction to negative x when enemy2Left is true, otherwise positive
                // x. It flips only if the enemy is currently moving the other way.
                if (enemy2Left == true)
                {
                    if (normalizedHorizontalSpeed > 0)
                    {
                        normalizedHorizontalSpeed = -normalizedHorizontalSpeed;
                        transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
                        revertBrick *= -1;
                        revert *= -1;
                    }
                }
                else
                {
                    if (normalizedHorizontalSpeed < 0)
                    {
                        normalizedHorizontalSpeed = -normalizedHorizontalSpeed;
                        transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
                        revertBrick *= -1;
                        revert *= -1;
                    }
                }
            }
            // Runs after both branches, so every accepted hit rearms the debounce.
            StartCoroutine(EncryptManager.getInstance().decode("Jw8LHww9HBE7HQMFFw=="));
        }
    }
    private IEnumerator EnemyRuaReady()
    {
        yield return new WaitForSeconds(0.18f);
        enemyRuaReady = true;
    }

    private IEnumerator ChangeBoxCollider()
    {
        yield return new WaitForSeconds(0.31f);
        // After 0.31 s the child trigger narrows to 0.4 × 0.1 at y 0.128.
        transform.GetChild(0).GetComponent<BoxCollider2D>().offset = new Vector2(0f, 0.128f);
        transform.GetChild(0).GetComponent<BoxCollider2D>().size = new Vector2(0.4f, 0.1f);
    }





    private IEnumerator Enemy4_MoveUp()
    {
        // Moves 0.012 per step, each step at least one frame, so about 0.72 units per second at 60
        // fps. It may overshoot posEnemy4Max by up to one step.
        float posAdd = 0.012f;
        enemy4Up = true;
        for (; ; )
        {
            yield return new WaitForSeconds(0.008f);
            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + posAdd, 0f);
            if (transform.localPosition.y >= posEnemy4Max)
            {
                StartCoroutine(EncryptManager.getInstance().decode("Jw8LHwxbNj0GDgclAQUb"));
                break;
            }
        }
    }
    private IEnumerator Enemy4_MoveDown()
    {
        enemy4Up = false;
        // Mirrors Enemy4_MoveUp downward until posEnemy4Min, again overshooting by up to one step.
        float posAdd = 0.012f;
        for (; ; )
        {
            yield return new WaitForSeconds(0.008f);
            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y - posAdd, 0f);
            if (transform.localPosition.y <= posEnemy4Min)
            {
                StartCoroutine(EncryptManager.getInstance().decode("Jw8LHwxbNj0GDgc0Hg=="));
                break;
            }
        }
    }
    public void Enemy4Die()
    {
        // Stops both movement coroutines by decoded name, as EnemyDie_TriggerHead does for Enemy4.
        GetComponent<BoxCollider2D>().enabled = false;
        StopCoroutine(EncryptManager.getInstance().decode("Jw8LHwxbNj0GDgc0Hg=="));
        StopCoroutine(EncryptManager.getInstance().decode("Jw8LHwxbNj0GDgclAQUb"));
        transform.GetChild(0).gameObject.SetActive(false);
        enemyDie = true;
        SoundManager.EnemyFly_Die();
        MainScene.Instance.InstanceTextScore(300, transform.position);
        _animator.Play(EncryptManager.getInstance().decode("Jw8LHwxbNjQAHQ=="));
        StartCoroutine(EncryptManager.getInstance().decode("Jw8LHww8HREbDCYEHQYHABA="));
    }
    private IEnumerator Enemy4_StartShoot()
    {
        for (; ; )
        {
            yield return new WaitForSeconds(2.2f);
            // Fires every 2.2 seconds, only within the shoot height band, after the enemy has
            // started running and while it is alive.
            if (transform.localPosition.y >= posEnemyShootMin)
            {
                if (transform.localPosition.y <= posEnemyShootMax)
                {
                    if (startRun == true && !enemyDie)
                    {
                        // Starts a shot coroutine, plays a clip, and starts a follow-up coroutine,
                        // all by decoded names.
                        StartCoroutine(EncryptManager.getInstance().decode("Jw8LHwxbNiMBFw0V"));
                        _animator.Play(EncryptManager.getInstance().decode("Jw8LHwxbNiMBFw0V"));
                        StartCoroutine(EncryptManager.getInstance().decode("Jw8LHwxbNjEHEQ8AGhsaAS8cEA=="));
                    }
                }
            }
        }
    }
    private IEnumerator Enemy4_Shoot()
    {
        yield return new WaitForSeconds(0.26f);
        // Re-checks after the delay because the enemy may have died while waiting.
        if (enemyDie)
        {
            yield break;
        }
        SoundManager.EnemyShoot();
        GameObject bullet_ins = (GameObject)Instantiate(MainScene.Instance.bulletEnemy4, Vector3.zero, Quaternion.identity);
        Transform bullet_ins_trans = bullet_ins.transform;
        if (enemy4Up == true)
        {
            bullet_ins_trans.localPosition = new Vector3(transform.localPosition.x - 0.6f, transform.localPosition.y - 0.18f, 0);
        }
        else
        {
            bullet_ins_trans.localPosition = new Vector3(transform.localPosition.x - 0.6f, transform.localPosition.y - 0.18f, 0);
        }
        // Assigning Transform.parent keeps the world position, so the point set above, the enemy's
        // local x − 0.6 and y − 0.18, acts as world coordinates.
        bullet_ins_trans.parent = MainScene.Instance.Ins_Obj_Parent.transform;
    }

    private IEnumerator Enemy4_AnimationFly()
    {
        // After 0.526 s, unless the enemy died meanwhile, it switches back to a clip by decoded
        // name.
        yield return new WaitForSeconds(0.526f);
        if (enemyDie)
        {
            yield break;
        }
        _animator.Play(EncryptManager.getInstance().decode("Jw8LHwxbNjYFAQ=="));
    }
}
