using System.Collections.Generic;
using UnityEngine;

namespace EZCameraShake
{
	/// <summary>
	/// Shakes the camera it sits on: each frame the live shakes' offsets are added to the camera's
	/// rest local position and rotation.
	/// </summary>
	public class CameraShaker : MonoBehaviour
	{
		public static CameraShaker Instance;

		/// <summary>
		/// How much of a shake's offset moves the camera, per axis.
		/// </summary>
		public Vector3 PosInfluence = new Vector3(0.15f, 0.15f, 0.15f);
		/// <summary>
		/// How many degrees of a shake's offset turn the camera, per axis.
		/// </summary>
		public Vector3 RotInfluence = new Vector3(1, 1, 1);

		Vector3 restPosition;
		Quaternion restRotation;
		readonly List<CameraShakeInstance> shakes = new List<CameraShakeInstance>();

		void Awake()
		{
			Instance = this;
			restPosition = transform.localPosition;
			restRotation = transform.localRotation;
		}

		void Update()
		{
			Vector3 posAddShake = Vector3.zero;
			Vector3 rotAddShake = Vector3.zero;
			for (int i = shakes.Count - 1; i >= 0; i--)
			{
				CameraShakeInstance shake = shakes[i];
				// A shake faded out before it ever shook (ShakeOnTrigger's) waits for its fade in.
				if (shake.CurrentState == CameraShakeState.Inactive)
					continue;
				Vector3 offset = shake.UpdateShake();
				posAddShake += CameraUtilities.MultiplyVectors(offset, PosInfluence);
				rotAddShake += CameraUtilities.MultiplyVectors(offset, RotInfluence);
				if (shake.CurrentState == CameraShakeState.Inactive && shake.DeleteOnInactive)
					shakes.RemoveAt(i);
			}
			transform.localPosition = restPosition + posAddShake;
			transform.localRotation = restRotation * Quaternion.Euler(rotAddShake);
		}

		/// <summary>
		/// Shakes once: fades in over fadeInTime, then out over fadeOutTime, then is dropped.
		/// </summary>
		public CameraShakeInstance ShakeOnce(float magnitude, float roughness, float fadeInTime, float fadeOutTime)
		{
			CameraShakeInstance shake = new CameraShakeInstance(magnitude, roughness, fadeInTime, fadeOutTime);
			shake.DeleteOnInactive = true;
			shakes.Add(shake);
			return shake;
		}

		/// <summary>
		/// Starts a shake that holds until the caller fades it out.
		/// </summary>
		public CameraShakeInstance StartShake(float magnitude, float roughness, float fadeInTime)
		{
			CameraShakeInstance shake = new CameraShakeInstance(magnitude, roughness);
			shake.StartFadeIn(fadeInTime);
			shakes.Add(shake);
			return shake;
		}
	}
}
