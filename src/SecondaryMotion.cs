/*
 * Produces a repeating offset for wobble effects: GetPosition adds each frame's time, wraps to
 * zero after a full period, maps the fraction of the period to an angle from 0 to 2π, and a
 * subclass turns that angle into a position scaled by Magnitude.
 */
using UnityEngine;

public abstract class SecondaryMotion{

	private const float TWO_PI = 2f * Mathf.PI;
	private float elapsedTime = 0f;

	public float PeriodSeconds{
		get;
		set;
	}
	
	public float Magnitude{
		get;
		set;
	}

	public Vector3 GetPosition(float deltaTime){
		elapsedTime += deltaTime;
		// With a 2 s period and 0.5 s frames, elapsed times 0.5, 1.0, 1.5 give angles π/2, π,
		// 3π/2, and the fourth frame resets to angle 0.
		if (elapsedTime >= PeriodSeconds) {
			elapsedTime = 0.0f;
		}
		return ComputePosition(Mathf.Lerp(0f, TWO_PI, elapsedTime/PeriodSeconds));
	}

	protected abstract Vector3 ComputePosition(float radians);
}

public class SineMotion:SecondaryMotion{
	
	public SineMotion():base() {
	}

	protected override Vector3 ComputePosition(float radians) {
		return new Vector3 (Mathf.Sin (radians) * Magnitude, 0.0f, 0.0f);
	}
}


public class CircularMotion:SecondaryMotion{
	
	public CircularMotion():base() {
	}
	
	protected override Vector3 ComputePosition(float radians) {
		// Traces a circle of radius Magnitude in the XY plane, starting at (Magnitude, 0).
		return new Vector3 (Mathf.Cos (radians) * Magnitude, Mathf.Sin (radians) * Magnitude, 0f);
	}
}
