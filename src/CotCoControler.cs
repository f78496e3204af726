/*
 * Lowers its object on request: LaCo_MoveDown starts a coroutine by decoded name, and MoveDown
 * steps local y down 0.01 per wait until it reaches −1, resetting local z to 0 each step.
 */
using UnityEngine;
using System.Collections;

public class CotCoControler : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void LaCo_MoveDown()
    {
        StartCoroutine(EncryptManager.getInstance().decode("Lw4YFzEAHh4="));
    }
    IEnumerator MoveDown()
    {
        // Each 0.005 s wait lasts at least one frame, so the descent speed depends on frame rate.
        float posAdd = 0.01f;
        for (; ; )
        {
            yield return new WaitForSeconds(0.005f);
            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y - posAdd, 0f);
            if (transform.localPosition.y <= -1f)
            {
                break;
            }
        }
    }
}
