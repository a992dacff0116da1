/*
 * Checks the EZCameraShake CameraShaker on a hand-built camera resting at (1, 2, -10). A one-shot
 * shake must move the camera, then end with it back at rest. A sustained shake must hold until it
 * is faded out, and ScaleMagnitude 0 must still it within a frame.
 */
using EZCameraShake;
using UnityEngine;
using Xunit;

public class CameraShakeTests
{
    static Transform Camera()
    {
        GameObject cam = null;
        Play.Scene(() => { cam = new GameObject("Main Camera"); cam.transform.localPosition = new Vector3(1, 2, -10); cam.AddComponent<CameraShaker>(); });
        return cam.transform;
    }

    [Fact]
    public void ShakeOnceMovesTheCameraThenSettlesBackAtRest()
    {
        Transform cam = Camera();
        // Magnitude 4, roughness 4, 0.1 s fade-in and 1 s fade-out, so at 0.2 s the shake is
        // running and by 1.4 s it is over.
        CameraShakeInstance shake = CameraShaker.Instance.ShakeOnce(4f, 4f, 0.1f, 1f);
        PlayerLoop.Run(0.2f);
        Assert.NotEqual(new Vector3(1, 2, -10), cam.localPosition);
        PlayerLoop.Run(1.2f);
        Assert.Equal(CameraShakeState.Inactive, shake.CurrentState);
        Assert.Equal(new Vector3(1, 2, -10), cam.localPosition);
    }

    [Fact]
    public void StartShakeHoldsUntilFadedOutAndScaleMagnitudeZeroStillsIt()
    {
        Transform cam = Camera();
        CameraShakeInstance shake = CameraShaker.Instance.StartShake(2f, 14f, 0f);
        PlayerLoop.Run(3f);
        Assert.Equal(CameraShakeState.Sustained, shake.CurrentState);
        Assert.NotEqual(new Vector3(1, 2, -10), cam.localPosition);
        // With ScaleMagnitude at zero, the next frame puts the camera exactly at rest. It is set
        // back to 1 before the 0.5 s fade-out, so the fade-out itself is what ends the shake.
        shake.ScaleMagnitude = 0;
        PlayerLoop.Frame();
        Assert.Equal(new Vector3(1, 2, -10), cam.localPosition);
        shake.ScaleMagnitude = 1;
        shake.StartFadeOut(0.5f);
        PlayerLoop.Run(0.6f);
        Assert.Equal(CameraShakeState.Inactive, shake.CurrentState);
        Assert.Equal(new Vector3(1, 2, -10), cam.localPosition);
    }
}
