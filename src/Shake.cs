/*
 * Jitters the attached transform at random. StartShake merges a new request with any shake in
 * progress, keeping the larger magnitude and the longer time, and enables the component. Update
 * then moves the transform on each allowed frame, with a magnitude that ramps up and fades over
 * the remaining time. When the time runs out it restores the rest position captured in OnEnable
 * and disables itself.
 */
using UnityEngine;

public class Shake : MonoBehaviour
{
	private float _magnitude;

	private float _maxMagnitudeTime;

	private float _time;

	private bool _useUnscaledTime;

	private float curMagnitude;

	private float curTime;

	private Vector3 defaultPos;

	private float frameTime;

	private bool isShaking;

	private Vector3 pos;

	public void StartShake(float magnitude, float time, float maxMagnitudeTime = 0f, bool useUnscaledTime = false)
	{
		bool strongerMagnitude = curMagnitude < magnitude;
		bool longerTime = curTime < time;
		if (strongerMagnitude)
		{
			curMagnitude = magnitude;
			_magnitude = magnitude;
		}
		if (longerTime)
		{
			curTime = time;
			_time = time;
		}
		// Unscaled time can be switched on during a shake but not off.
		if (!isShaking || useUnscaledTime)
		{
			_useUnscaledTime = useUnscaledTime;
		}
		if (!isShaking || longerTime)
		{
			_maxMagnitudeTime = maxMagnitudeTime;
		}
		isShaking = true;
		base.enabled = true;
	}

	public void Reset()
	{
		if (isShaking)
		{
			base.transform.position = defaultPos;
			curMagnitude = 0f;
			curTime = 0f;
			isShaking = false;
			base.enabled = false;
		}
	}

	private void Update()
	{
		// This factor also scales the countdown at the end of Update. In unscaled mode it is 1, so
		// the shake runs on real seconds.
		float timeScale = !_useUnscaledTime ? Time.timeScale : 1f;
		// The end check runs before the countdown, so the shake finishes on the frame after
		// curTime drops below zero.
		if (curTime < 0f)
		{
			base.transform.position = defaultPos;
			curMagnitude = 0f;
			curTime = 0f;
			_time = 0f;
			_maxMagnitudeTime = 0f;
			isShaking = false;
			base.enabled = false;
		}
		else
		{
			bool moveThisFrame = true;
			// Under a time scale other than 1, moves are throttled. At 0.5, frameTime goes 1, 0.5,
			// 0, so the transform moves on one frame in three.
			if (timeScale != 1f)
			{
				if (frameTime > 0f)
				{
					frameTime -= timeScale;
					moveThisFrame = false;
				}
				else
				{
					frameTime = 1f;
				}
			}
			if (moveThisFrame)
			{
				// progress runs from 0 to 1 over the shake. With maxMagnitudeTime 0.2 the magnitude
				// ramps up over the first 20% and fades over the rest.
				float progress = 1f - curTime / _time;
				if (_maxMagnitudeTime == 0f)
				{
					// With no ramp the magnitude only fades: at progress 0.75 a magnitude of 0.5
					// becomes 0.125.
					curMagnitude = Mathf.Lerp(_magnitude, 0f, progress);
				}
				else if (progress < _maxMagnitudeTime)
				{
					curMagnitude = Mathf.Lerp(0f, _magnitude, progress / _maxMagnitudeTime);
				}
				else
				{
					curMagnitude = Mathf.Lerp(_magnitude, 0f, (progress - _maxMagnitudeTime) / (1f - _maxMagnitudeTime));
				}
				pos = Random.insideUnitCircle * curMagnitude;
				pos.z = defaultPos.z;
				base.transform.position = pos;
			}
		}
		curTime -= Time.unscaledDeltaTime * timeScale;
	}

	private void OnEnable()
	{
		// Runs when StartShake enables a disabled component, so the rest position is taken before
		// the first move.
		defaultPos = base.transform.position;
	}
}
