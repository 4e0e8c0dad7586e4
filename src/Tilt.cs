/*
 * Tilts this object by up to four degrees about x and y, following the device's smoothed direction
 * of acceleration.
 */
using UnityEngine;

public class Tilt : MonoBehaviour {
		Vector3 lastValue = Vector3.zero;
		void FixedUpdate ()
		{
			Vector3 accelerationData = LowPassFilter(Input.acceleration.normalized);
			
			// Apply our data to the camera
			transform.localRotation = Quaternion.Euler(
					Mathf.Lerp(-4.0f,4.0f,(accelerationData.y + 1.0f)/2.0f),
					Mathf.Lerp(-4.0f,4.0f,(accelerationData.x + 1.0f)/2.0f),
					0.0f
					);
		}
	
	// Low-pass filter function for incoming acceleration values.
	Vector3 LowPassFilter( Vector3 newValue ) {
		// Keeps 95% of the old value and adds 5% of the new. For example, x going from 0 to a
		// steady 1 gives 0.05, then 0.0975.
		lastValue = new Vector3(
			lastValue.x * 0.95f + newValue.x * (1.0f - 0.95f),
			lastValue.y * 0.95f + newValue.y * (1.0f - 0.95f),
			lastValue.z * 0.95f + newValue.z * (1.0f - 0.95f));
		return lastValue;
	}
}
