/*
 * Drives a hopping player projectile with the Prime31 CharacterController2D. Each frame
 * ItemStartRun relaunches it upward whenever it is grounded and eases its horizontal velocity
 * toward a fixed positive-x target; Update then probes for things to kill. A hit on bulletMask
 * with an enemy tag calls that enemy's death method and removes the bullet. A horizontal hit on
 * bulletDoiHuong, or a trigger with one of three tags, removes it outright. Triggers with one
 * further tag are remembered by object name, and repeated contact with an already-seen object ends
 * the bullet.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Prime31;

public class BulletPlayer_Controller : MonoBehaviour
{
    /// <summary>
    /// Awake sets this to 0.45, so with runSpeed 8.8 the target horizontal speed is 3.96 units per
    /// second.
    /// </summary>
    [HideInInspector]
    public float normalizedHorizontalSpeed;
    public float gravity = -36f;
    public float runSpeed = 8.8F;
    public float groundDamping = 20f; // how fast do we change direction? higher means faster
    public float inAirDamping = 5f;

    private CharacterController2D _controller;
    private RaycastHit2D _lastControllerColliderHit;
    private Vector3 _velocity;
    private float postCamera_EnemyOutX;
    private float postCamera_EnemyOutY;
    private float posY_StartRun;
    public LayerMask bulletMask;
    public LayerMask bulletDoiHuong;
    /// <summary>
    /// Holds names rather than references, so two distinct objects that share a name count as the
    /// same object.
    /// </summary>
    List<string> listNameBrickTrigger = new List<string>();
    /// <summary>
    /// One count for all names: the first entry of a name adds it to the list, and each later entry
    /// of any listed name increments this. The bullet goes once the count exceeds 1, which is on
    /// the second repeat entry overall.
    /// </summary>
    int numTrigger = 0;

    private void Awake()
    {
        // Captured once at spawn, so DestroyWhenOut compares against the camera height at spawn,
        // not the camera's current height.
        postCamera_EnemyOutY = MainScene.Instance.postLeftCamera.localPosition.y + MainScene.Instance.cameraObj.localPosition.y;
        // Target height for Nam_MoveUp, 0.2 above the spawn height.
        posY_StartRun = transform.localPosition.y + 0.2f;
        _controller = GetComponent<CharacterController2D>();
        _controller.onControllerCollidedEvent += onControllerCollider;
        _controller.onTriggerEnterEvent += onTriggerEnterEvent;
        _controller.onTriggerExitEvent += onTriggerExitEvent;

        normalizedHorizontalSpeed = .45f;

        StartCoroutine(EncryptManager.getInstance().decode("JgQdBgcAECcBHQwuGwY="));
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

        // Any of the three decoded tags removes the bullet immediately, without counting.
        if (col.CompareTag(EncryptManager.getInstance().decode("Jg4HOgAABxc2MAsFCy0nCgQfHx0=")) || col.CompareTag(EncryptManager.getInstance().decode("Jg4HOgAABxc=")) || col.CompareTag(EncryptManager.getInstance().decode("MAQDHQMKKwUFFAcV")))
        {
            Destroy(gameObject);
        }
        else if (col.CompareTag(EncryptManager.getInstance().decode("IBMHER4=")))
        {
            bool enemyOnBrick = false;
            // Keeps scanning after a match; the only result is whether any stored name matched.
            for (int i = 0; i < listNameBrickTrigger.Count; i++)
            {
                if (listNameBrickTrigger[i] == col.gameObject.name)
                {
                    enemyOnBrick = true;
                }
            }

            if (enemyOnBrick == true)
            {
                numTrigger++;
                if (numTrigger > 1)
                {
                    Destroy(gameObject);
                }
            }
            else
            {
                listNameBrickTrigger.Add(col.gameObject.name);
            }
        }
    }

    void Update()
    {
        ItemStartRun();

        // The probe runs from 0.1 above to 0.18 below the centre, reaching further down than up,
        // so things just under the bullet are caught.
        RaycastHit2D hit = Physics2D.Linecast(new Vector2(transform.position.x, transform.position.y + .1f), new Vector2(transform.position.x, transform.position.y - .18f), bulletMask);
        if (hit)
        {
            // Both tag strings are decoded again on every frame the probe hits something. The
            // struck object must carry an EnemyController.
            if (hit.collider != null && (hit.transform.gameObject.tag == EncryptManager.getInstance().decode("Jw8LHww=") || hit.transform.gameObject.tag == EncryptManager.getInstance().decode("Jw8LHwxd")))
            {
                hit.transform.GetComponent<EnemyController>().EnemyDie_TriggerHead();
                Destroy(gameObject);
            }
        }

        // Unity defers Destroy to the end of the frame, so this second test of the same hit still
        // runs after the branch above.
        if (hit)
        {
            if (hit.collider != null && hit.transform.gameObject.tag == EncryptManager.getInstance().decode("Kg4PMxs7ARkd"))
            {
                hit.transform.GetComponent<EnemyHoaController>().EnemyHoa_Die();
                Destroy(gameObject);
            }
        }

        // Horizontal probe 0.302 units wide at 0.1 below the centre, so it catches bulletDoiHuong
        // colliders beside the bullet's lower half.
        RaycastHit2D hit2 = Physics2D.Linecast(new Vector2(transform.position.x - .151f, transform.position.y - .1f), new Vector2(transform.position.x + .151f, transform.position.y - .1f), bulletDoiHuong);
        Debug.DrawLine(new Vector2(transform.position.x - .151f, transform.position.y - .1f), new Vector2(transform.position.x + .151f, transform.position.y - .1f), Color.yellow);
        if (hit2)
        {
            if (hit2.collider != null)
            {
                Destroy(gameObject);
            }
        }
    }

    private IEnumerator DestroyWhenOut()
    {
        for (; ; )
        {
            yield return new WaitForSeconds(3.6f);
            // Uses a margin of 3.98, tighter than the enemy classes' 4.38.
            postCamera_EnemyOutX = MainScene.Instance.postLeftCamera.localPosition.x + MainScene.Instance.cameraObj.localPosition.x - 3.98f;
            if (postCamera_EnemyOutX >= transform.localPosition.x)
            {
                // Both conditions are required: the bullet must be behind the left edge and at or
                // below the camera height captured in Awake.
                if (postCamera_EnemyOutY >= transform.localPosition.y)
                {
                    Destroy(gameObject);
                    break;
                }
            }
        }
    }
    private void ItemStartRun()
    {
        // we can only jump whilst grounded
        if (_controller.isGrounded)
        {
            // v = sqrt(2·h·g) gives the launch speed for a peak of 0.199 units. With gravity −36
            // that is sqrt(14.328) ≈ 3.79 units per second.
            _velocity.y = Mathf.Sqrt(2f * .199f * -gravity);
        }
        var smoothedMovementFactor = _controller.isGrounded ? groundDamping : inAirDamping; // how fast do we change direction?
        // At 60 fps the ground factor is about 20/60 ≈ 0.33, so a third of the remaining gap
        // closes each frame. In the air the factor is about 0.083.
        _velocity.x = Mathf.Lerp(_velocity.x, normalizedHorizontalSpeed * runSpeed, Time.deltaTime * smoothedMovementFactor);

        _velocity.y += gravity * Time.deltaTime;

        _controller.move(_velocity * Time.deltaTime);

        // grab our current _velocity to use as a base for all calculations
        _velocity = _controller.velocity;
    }

    private IEnumerator Nam_MoveUp()
    {
        // WaitForSeconds shorter than a frame resumes on the next frame, so this rises at most
        // 0.001 per frame and needs at least 200 steps to climb the 0.2.
        float posAdd = 0.001f;
        for (;;)
        {
            yield return new WaitForSeconds(0.005f);
            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + posAdd, 0f);
            if (transform.localPosition.y >= posY_StartRun)
            {
                break;
            }
        }
    }
}
