/*
 * The battle camera: it follows the hero along x, held between minX and MaxX (the current stage's
 * bounds, which WaveManager sets). When a wave or the level is cleared (cameraState move) it glides
 * to the hero, then follows again. Shake(time) jolts it up and down for that long.
 */
using UnityEngine;

public class CameraControl : MonoBehaviour
{
    public enum CameraState { follow, move }

    public static CameraControl Instance;
    public float minX, MaxX;
    public CameraState cameraState;
    public float moveSpeed = 10f, shakePower = 0.15f;
    float shakeTime, baseY;

    void Awake()
    {
        Instance = this;
        baseY = transform.position.y;
    }

    public void Shake(float time)
    {
        shakeTime = Mathf.Max(shakeTime, time);
    }

    void LateUpdate()
    {
        var p = transform.position;
        if (PlayerControl.Instance != null)
        {
            float target = Mathf.Clamp(PlayerControl.Instance.transform.position.x, minX, MaxX);
            if (cameraState == CameraState.move)
            {
                p.x = Mathf.MoveTowards(p.x, target, moveSpeed * Time.unscaledDeltaTime);
                if (p.x == target) cameraState = CameraState.follow;
            }
            else p.x = target;
        }
        p.y = baseY;
        if (shakeTime > 0)
        {
            shakeTime -= Time.unscaledDeltaTime;
            p.y += Random.Range(-shakePower, shakePower);
        }
        transform.position = p;
    }
}
