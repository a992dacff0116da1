/*
 * Vector helpers for camera shake: smoothing Euler angles one axis at a time, and component-wise
 * multiplication.
 */
using UnityEngine;

namespace EZCameraShake
{
	public class CameraUtilities
	{
		public static Vector3 SmoothDampEuler(Vector3 current, Vector3 target, ref Vector3 velocity, float smoothTime)
		{
			Vector3 result;
			// SmoothDampAngle takes the short way round, so going from 350 to 10 moves 20 degrees,
			// not 340. Each velocity component is updated through ref.
			result.x = Mathf.SmoothDampAngle(current.x, target.x, ref velocity.x, smoothTime);
			result.y = Mathf.SmoothDampAngle(current.y, target.y, ref velocity.y, smoothTime);
			result.z = Mathf.SmoothDampAngle(current.z, target.z, ref velocity.z, smoothTime);
			return result;
		}

		/// <summary>
		/// Example: (1,2,3) times (4,5,6) gives (4,10,18).
		/// </summary>
		public static Vector3 MultiplyVectors(Vector3 v, Vector3 w)
		{
			v.x *= w.x;
			v.y *= w.y;
			v.z *= w.z;
			return v;
		}
	}
}
