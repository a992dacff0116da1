using UnityEngine;

namespace EZCameraShake
{
	/// <summary>
	/// One shake of the camera: a magnitude and a roughness, faded in and out over time.
	/// </summary>
	public class CameraShakeInstance
	{
		public float Magnitude;
		/// <summary>
		/// How fast the shake moves; rougher shakes jitter faster.
		/// </summary>
		public float Roughness;
		/// <summary>
		/// Multiplies the magnitude, e.g. 0.5 halves the shake and 0 stills it.
		/// </summary>
		public float ScaleMagnitude = 1;
		/// <summary>
		/// The shaker drops this shake once it has faded out.
		/// </summary>
		public bool DeleteOnInactive;

		float fadeInDuration, fadeOutDuration, currentFade, tick;
		bool fadingIn, sustain;

		/// <summary>
		/// A shake that holds once faded in, until StartFadeOut.
		/// </summary>
		public CameraShakeInstance(float magnitude, float roughness)
		{
			Magnitude = magnitude;
			Roughness = roughness;
			tick = Random.Range(-100f, 100f);
		}

		/// <summary>
		/// A shake that fades in and, once at full strength, straight out again.
		/// </summary>
		public CameraShakeInstance(float magnitude, float roughness, float fadeInTime, float fadeOutTime) : this(magnitude, roughness)
		{
			StartFadeIn(fadeInTime);
			fadeOutDuration = fadeOutTime;
			sustain = false;
		}

		public CameraShakeState CurrentState
		{
			get
			{
				if (fadingIn)
					return currentFade < 1 ? CameraShakeState.FadingIn : CameraShakeState.Sustained;
				return currentFade > 0 ? CameraShakeState.FadingOut : CameraShakeState.Inactive;
			}
		}

		/// <summary>
		/// Fades in over the given seconds (at once for 0) and holds.
		/// </summary>
		public void StartFadeIn(float fadeInTime)
		{
			fadeInDuration = fadeInTime;
			fadingIn = sustain = true;
			if (fadeInTime <= 0) currentFade = 1;
		}

		/// <summary>
		/// Fades out over the given seconds (at once for 0).
		/// </summary>
		public void StartFadeOut(float fadeOutTime)
		{
			fadeOutDuration = fadeOutTime;
			fadingIn = sustain = false;
			if (fadeOutTime <= 0) currentFade = 0;
		}

		/// <summary>
		/// Moves the fade on by a frame and gives this frame's offset, in -1..1 times the scaled
		/// magnitude on each axis.
		/// </summary>
		public Vector3 UpdateShake()
		{
			if (fadingIn)
			{
				currentFade = fadeInDuration > 0 ? Mathf.Clamp01(currentFade + Time.deltaTime / fadeInDuration) : 1;
				if (currentFade >= 1 && !sustain) fadingIn = false;
			}
			else
			{
				currentFade = fadeOutDuration > 0 ? Mathf.Clamp01(currentFade - Time.deltaTime / fadeOutDuration) : 0;
			}
			tick += Time.deltaTime * Roughness;
			Vector3 noise = new Vector3(Mathf.Sin(tick * 1.3f), Mathf.Sin(tick * 1.7f + 2), Mathf.Sin(tick * 2.1f + 4));
			return noise * (Magnitude * ScaleMagnitude * currentFade);
		}
	}
}
