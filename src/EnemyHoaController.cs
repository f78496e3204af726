/*
 * Moves a stationary enemy 0.98 units up from its starting height and back down, with each phase
 * starting the next through coroutines named by decoded strings. A random roll in Start decides
 * whether the cycle begins at all and after what delay. BulletPlayer_Controller calls
 * EnemyHoa_Die, which shows a 300 score and removes the object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EnemyHoaController : MonoBehaviour
{
    bool isRun;
    private float posDown;
    private float posUp;

    void Start()
    {
        // The start height is the lower bound, and posUp sits 0.98 above it.
        posDown = transform.localPosition.y;
        posUp = posDown + 0.98f;
        // Integer ranges give startRoll in 0.1 to 1.5 and startDelay in 0.1 to 3.5; only when
        // startRoll ≤ 1 (10 of 15 draws) does the cycle start, after startDelay seconds.
        float startRoll = UnityEngine.Random.Range(1, 16) / 10f;
        float startDelay = UnityEngine.Random.Range(1, 36) / 10f;
        if (startRoll <= 1f)
        {
            StartCoroutine(Start_MoveUp_Fist(startDelay));
        }
    }

    void Update()
    {

    }

    private IEnumerator Start_MoveUp_Fist(float time)
    {
        yield return new WaitForSeconds(time);
        StartCoroutine(EncryptManager.getInstance().decode("Jw8LHwwwJB8fHTcR"));
    }

    private IEnumerator Start_MoveUp()
    {
        yield return new WaitForSeconds(2.68f);
        StartCoroutine(EncryptManager.getInstance().decode("Jw8LHwwwJB8fHTcR"));
    }

    private IEnumerator Enemy_MoveUp()
    {
        // 0.98 at 0.008 per step takes about 123 steps of at least 0.01 s, roughly 1.23 s or
        // longer when frames are slower.
        float posAdd = 0.008f;
        for (; ; )
        {
            yield return new WaitForSeconds(0.01f);
            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + posAdd, 0f);
            // May overshoot posUp by up to one step before the next phase begins.
            if (transform.localPosition.y >= posUp)
            {
                StartCoroutine(EncryptManager.getInstance().decode("MRUPAAEwJB8fHSYOGRw="));
                break;
            }
        }
    }

    private IEnumerator Start_MoveDown()
    {
        // Pauses 2 s at the top, compared with 2.68 s in Start_MoveUp.
        yield return new WaitForSeconds(2f);
        StartCoroutine(EncryptManager.getInstance().decode("Jw8LHwwwJB8fHSYOGRw="));
    }

    private IEnumerator Enemy_MoveDown()
    {
        float posAdd = 0.008f;
        for (; ; )
        {
            yield return new WaitForSeconds(0.01f);
            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y - posAdd, 0f);
            // May undershoot posDown by up to one step.
            if (transform.localPosition.y <= posDown)
            {
                StartCoroutine(EncryptManager.getInstance().decode("MRUPAAEwJB8fHTcR"));
                break;
            }
        }
    }

    public void EnemyHoa_Die()
    {
        MainScene.Instance.InstanceTextScore(300, transform.position);
        Destroy(gameObject);
    }
}
