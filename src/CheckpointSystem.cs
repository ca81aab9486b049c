using UnityEngine;

/// <summary>
/// Times the current lap: from 0 when the race scene starts, running with the frame time.
/// </summary>
public class CheckpointSystem : MonoBehaviour {

	public static float laptime = 0;

	void Awake () {
		laptime = 0;
	}

	void Update () {
		laptime += Time.deltaTime;
	}
}
