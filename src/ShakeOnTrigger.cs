using EZCameraShake;
using UnityEngine;
public class ShakeOnTrigger : MonoBehaviour
{

    private CameraShakeInstance _shakeInstance;
    // Use this for initialization
    void Start()
    {
        _shakeInstance = CameraShaker.Instance.StartShake(2f, 15f, 2f);
        // Faded out at once so the shake stays silent until the player enters.
        _shakeInstance.StartFadeOut(0f);
        // Kept after fade out, so the player can fade it in again on each entry.
        _shakeInstance.DeleteOnInactive = false;
    }

    void OnTriggerEnter(Collider c)
    {
        if (c.CompareTag("Player"))
        {
            // Only colliders tagged Player fade the shake. In takes 1 s and out takes 3 s.
            _shakeInstance.StartFadeIn(1f);
        }
    }

    void OnTriggerExit(Collider c)
    {
        if (c.CompareTag("Player"))
        {
            _shakeInstance.StartFadeOut(3f);
        }
    }
}
