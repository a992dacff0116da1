/*
 * Names the four phases a camera shake passes through.
 */
namespace EZCameraShake
{
	public enum CameraShakeState
	{
		FadingIn,
		FadingOut,
		Sustained,
		Inactive
	}
}
