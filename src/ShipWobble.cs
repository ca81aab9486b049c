using UnityEngine;

/// <summary>
/// Attached to ships but does nothing each frame.
/// </summary>
public class ShipWobble : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	void FixedUpdate(){

	}

}
