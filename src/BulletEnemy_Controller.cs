/*
 * Moves an enemy projectile steadily left and removes it once a short vertical probe through its
 * centre touches anything on the scene's default map mask. Start launches a coroutine by decoded
 * name. The class also holds a polling routine that removes the bullet once it falls behind the
 * camera's left edge.
 */
using UnityEngine;
using System.Collections;

public class BulletEnemy_Controller : MonoBehaviour
{
    private Transform tranform_Cache;
    private float pos_BulletEnemyOutX;

    private void Awake()
    {
        tranform_Cache = gameObject.transform;
    }

    private void Start()
    {
        StartCoroutine(EncryptManager.getInstance().decode("JgQdBgcAECcBHQwuGwY="));
    }

    private void Update()
    {
        // Moves 1.56 units per second toward negative local x, scaled by frame time so the speed
        // does not depend on frame rate.
        tranform_Cache.Translate(Vector3.left * 1.56f * Time.deltaTime);

        // The probe spans only 0.028 above to 0.028 below the centre, so only map geometry at the
        // bullet's own height stops it.
        RaycastHit2D hit = Physics2D.Linecast(new Vector2(transform.position.x, transform.position.y + 0.028f), new Vector2(transform.position.x, transform.position.y - 0.028f), MainScene.Instance.mask_DefaultMap);
        if (hit)
        {
            if (hit.collider != null)
            {
                Destroy(gameObject);
            }
        }
        Debug.DrawLine(new Vector2(transform.position.x, transform.position.y + 0.028f), new Vector2(transform.position.x, transform.position.y - 0.028f), Color.green);
    }

    private IEnumerator DestroyWhenOut()
    {
        for (; ; )
        {
            yield return new WaitForSeconds(3.6f);
            pos_BulletEnemyOutX = MainScene.Instance.postLeftCamera.localPosition.x + MainScene.Instance.cameraObj.localPosition.x - 4.38f;
            if (pos_BulletEnemyOutX >= transform.localPosition.x)
            {
                Destroy(gameObject);
                break;
            }
        }
    }
}
