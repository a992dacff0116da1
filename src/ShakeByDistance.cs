/*
 * Runs a continuous camera shake whose strength grows as the Player comes closer to this object.
 */
using UnityEngine;
using EZCameraShake;
public class ShakeByDistance : MonoBehaviour
{
    public GameObject Player;
    private CameraShakeInstance _shakeInstance;
    public float Distance = 10.0f;

    void Start()
    {
        _shakeInstance = CameraShaker.Instance.StartShake(2f, 14f, 0f);
    }

    void Update()
    {
        var Vdistance = Vector3.Distance(Player.transform.position, transform.position);
        // With Distance 10, a player 4 units away gives 1 minus 0.4, so 0.6; at 10 units or more
        // the shake drops to 0.
        _shakeInstance.ScaleMagnitude = 1f - Mathf.Clamp01(Vdistance / Distance);
    }
}
