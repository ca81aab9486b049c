using UnityEngine;

/// <summary>
/// Spins a visual wheel from the average rpm of the given wheel colliders.
/// </summary>
public class WheelRotation : MonoBehaviour
{
	public WheelCollider[] wheels;
	public float SizeDifference;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update () {
	
		float rpm = 0.0f;
		for (int index = 0; index < wheels.Length; ++index) {
			rpm += wheels[index].rpm;
		}
		// Dividing by zero wheels gives NaN rpm.
		rpm /= wheels.Length;

		// convert to velocity
		float velocity = ((rpm / 60f) / 25f) / SizeDifference * 360;
		
		velocity = Mathf.Min(260f, velocity);
		// rotate the transform
		transform.Rotate(Vector3.forward * (velocity * Time.deltaTime), Space.Self);
	}	
}
