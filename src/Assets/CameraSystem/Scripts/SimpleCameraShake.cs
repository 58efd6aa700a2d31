/*
 * Shakes and briefly zooms the camera object it sits on. ShakeCamera plays an attached Animation's
 * clip or falls back to a fading random jitter coroutine. ZoomOnHit pushes the sibling
 * FocusLevelCamera's offset inward, and LateUpdate puts it back to StaticOffset once Timer runs
 * out.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class SimpleCameraShake : MonoBehaviour
{

    bool isRunning = false;
    private Animation anim;

    [SerializeField] private float zoomInAmount = 0.5f;

    [SerializeField] public float MaxZoom = 10f;

    [SerializeField] private float TimerAmount = 0.1f;

    public Vector3 StaticOffset = new Vector3(1, 14, -8);

    public Transform MovementPoint;
    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animation>();
    }


   [SerializeField] private float Timer;

    public void ShakeCamera()
    {
        if (anim != null)
        {
            anim.Play(anim.clip.name);
        }
        else
        {
            ShakeCaller(0.25f, 0.1f);
        }

    }
    public void ShakeCaller(float amount, float duration)
    {
        StartCoroutine(Shake(amount, duration));
    }
    IEnumerator Shake(float amount, float duration)
    {
        isRunning = true;
        int counter = 0;
        while (duration > 0.02f)
        {
            counter += 1;
            // Dividing by the frame counter makes the jitter fade: with amount 0.25 the first
            // frame moves up to 0.125 either way on X, the second up to 0.0625.
            var offsetX = Random.Range(-0.5f, 0.5f) * (amount / counter);
            var offsetZ = Random.Range(-0.5f, 0.5f) * (amount / counter);
            transform.localPosition = Vector3.Lerp(transform.localPosition, new Vector3(transform.localPosition.x + offsetX, transform.localPosition.y, transform.position.z + offsetZ), 0.5f);
            duration -= Time.deltaTime;
            yield return duration;
        }
        isRunning = false;
    }

    public void ZoomOnHit()
    {
        if (gameObject.GetComponent<FocusLevelCamera>().offset.y >= MaxZoom)
        {
            // With zoomInAmount 0.5 an offset of (1, 14, -8) becomes (1, 13.5, -7.5). The y check
            // against MaxZoom stops further steps once y falls below it.
            gameObject.GetComponent<FocusLevelCamera>().offset += new Vector3(0, -zoomInAmount, zoomInAmount);
            Timer = TimerAmount;
        }
    }

    private void LateUpdate()
    {
        if (gameObject.GetComponent<FocusLevelCamera>().offset != StaticOffset)
        {
            Timer -= Time.deltaTime;
            if (Timer <= 0)
            {
                gameObject.GetComponent<FocusLevelCamera>().offset = StaticOffset;
                Timer = TimerAmount;
            }
        }
    }
}
