/*
 * Pushes the object named "Ship" along this pad's local -X while any of its colliders is inside
 * the trigger, with a force that tapers off as the ship nears its top speed.
 */
using UnityEngine;

public class SpeedBoost : MonoBehaviour
{
	bool boosting = false;
	int collidersInside = 0;
	GameObject player;
	AnimationCurve accelCurve;
	float maxSpeed;
	float boostForce = 70000.0f;



	void Start(){
		accelCurve = new AnimationCurve();
		accelCurve.AddKey(new Keyframe(0.4f, 1.0f));
		accelCurve.AddKey(new Keyframe(0.5f, 0.75f));
		accelCurve.AddKey(new Keyframe(0.9f, 0));
		accelCurve.SmoothTangents(0, 1f);accelCurve.SmoothTangents(1, 1f);accelCurve.SmoothTangents(2, 1f);
		boosting = false;
	}

	void FixedUpdate(){
		if(boosting){
			maxSpeed	= player.GetComponent<Ship>().maxSpeed;
			// With maxSpeed 25 the divisor is 23.75, so at a speed of 11.875 the fraction is 0.5,
			// the curve gives 0.75 and the push is 52,500. From a fraction of 0.9 up, the push is
			// 0.
			float changingForce = Mathf.Clamp(player.rigidbody.velocity.magnitude / (maxSpeed * 0.95f), 0,1);
			player.rigidbody.AddForce(transform.rotation * new Vector3(-1,0,0) * (boostForce * accelCurve.Evaluate(changingForce)));
		}
	}

	void OnTriggerEnter(Collider col) {
		if((col.transform.root.gameObject).name == "Ship"){
			boosting = true;
			// Counts each ship collider that enters; player is the ship's root object.
			collidersInside++;
			player = col.transform.root.gameObject;
			if (SoundManager.instance != null) {
				SoundManager.instance.PlaySpeedBoost();
			}
		}
	}
	
	void OnTriggerExit(Collider col) {
		if((col.transform.root.gameObject).name == "Ship"){
			collidersInside--;
			// The push goes on while any of the ship's colliders is still inside.
			if(collidersInside == 0) boosting = false;
		}
	}
}
