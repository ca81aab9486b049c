/*
 * Drives a wheeled ship through the physics loop. Each fixed step, DoPhysics takes a throttle and
 * a steering value, turns the body, and pushes it forward or brakes with force scaled by speed
 * curves. It also updates engine sound, flame particles, trails and wheel friction. Whether the
 * ship is on a surface comes from touching, which OnCollisionStay raises during the physics step
 * and DoPhysics reads and clears at its end. Start must build the curves before the first
 * DoPhysics, and col needs at least four WheelColliders.
 */
using UnityEngine;

public class Ship : MonoBehaviour {
	public Vector3 com;
	public WheelCollider[] col;
	public ParticleEmitter[] parts;
	public float MinSlip = 1.3f;
	public float MaxSlip = 80.0f;
	public float steerangle;
	public float enginespeed;
	public float enginespeedAir;
	public float brakespeed;
	public float brakespeedAir;
	public float maxSpeed = 25f;

	public float ExtraSteerWhenSlipping;
	public Material TrailMat;
	public Color colorStart;
	public Color colorEnd;
	
	bool touching = false;

	//car-control
	AnimationCurve accelCurve;
	AnimationCurve brakeCurve;
	AnimationCurve slipCurve;
	AnimationCurve dragCurve;
	AnimationCurve groundedCounterCurve;

	float sValue = 0;
	float groundedCounter = 0;
	/// <summary>
	/// Cosine between the velocity direction and the ship's forward axis: 1 moving straight ahead,
	/// 0 sideways, -1 backwards.
	/// </summary>
	float travelDirection = 0;

	protected float accel = 0;
	protected float steer = 0;

	public AudioSource flameLoop;
	public AudioSource hitSound;
	
	private bool hasPlayed = false;
	private Component[] trails;
	private bool Backwards = false;
	private float HitMeasure = 0;

	protected virtual void Start(){
		this.rigidbody.interpolation = RigidbodyInterpolation.Interpolate;
		this.rigidbody.velocity = new Vector3(0,0,0.1f);
		trails = gameObject.GetComponentsInChildren(typeof(TrailRenderer));
		eulerAngleVelocity = new Vector3(0, 1, 0);
		for(int i = 0;i<parts.Length;i++){
			parts[i].emit = false;
		}
		if(!flameLoop.isPlaying){
			flameLoop.volume = 0;
			flameLoop.Play();
			}
		//curves
		//fast++
		accelCurve = new AnimationCurve();
		// Thrust share by speed fraction: full at rest, 0.8 at half maxSpeed, and 0 at maxSpeed
		// and beyond, where the curve holds its end value.
		accelCurve.AddKey(new Keyframe(0, 1.0f));
		accelCurve.AddKey(new Keyframe(0.5f, 0.8f));
		accelCurve.AddKey(new Keyframe(1, 0));
		accelCurve.SmoothTangents(0, 1f);accelCurve.SmoothTangents(1, 1f);accelCurve.SmoothTangents(2, 1f);
		//slow ++
		brakeCurve = new AnimationCurve();
		brakeCurve.AddKey(new Keyframe(0, 1.0f));
		brakeCurve.AddKey(new Keyframe(0.5f, 0.8f));
		brakeCurve.AddKey(new Keyframe(1, 0));
		brakeCurve.SmoothTangents(0, 1f);brakeCurve.SmoothTangents(1, 1f);brakeCurve.SmoothTangents(2, 1f);
		//slipp +
		slipCurve = new AnimationCurve();
		// Stays near 1 until the ship moves within about 28 degrees of straight (|cos| 0.88), then
		// falls to 0 when it moves straight, so the friction code below loses grip while sliding.
		slipCurve.AddKey(new Keyframe(0.0f, 1.0f));
		slipCurve.AddKey(new Keyframe(0.88f, 1f));
		slipCurve.AddKey(new Keyframe(1, 0));
		slipCurve.SmoothTangents(0, 1f);slipCurve.SmoothTangents(1, 1f);slipCurve.SmoothTangents(2, 1f);
		//drag
		dragCurve = new AnimationCurve();
		dragCurve.AddKey(new Keyframe(0.0f, 1.0f));
		dragCurve.AddKey(new Keyframe(0.6f, 1f));
		dragCurve.AddKey(new Keyframe(1, 0));
		dragCurve.SmoothTangents(0, 1f);dragCurve.SmoothTangents(1, 1f);dragCurve.SmoothTangents(2, 1f);
		//grounded
		groundedCounterCurve = new AnimationCurve();
		groundedCounterCurve.AddKey(new Keyframe(0.0f, 0f));
		groundedCounterCurve.AddKey(new Keyframe(0.5f, 0.2f));
		groundedCounterCurve.AddKey(new Keyframe(1, 1));
		groundedCounterCurve.SmoothTangents(0, 1f);groundedCounterCurve.SmoothTangents(1, 1f);groundedCounterCurve.SmoothTangents(2, 1f);
	}

	void OnCollisionStay(Collision col) {
		touching = true;
		// play sound.
		if(col.relativeVelocity.magnitude > 0.5f) {
			foreach (ContactPoint c in col.contacts) {				
				if(c.thisCollider.name == "WheelColliders" || c.otherCollider.name == "WheelColliders") {
					// HitMeasure is how head-on the hit is: 1 when the contact normal points
					// straight against the velocity, near 0 for a grazing touch.
					HitMeasure = - Vector3.Dot(c.normal, Vector3.Normalize(rigidbody.velocity));
					if(HitMeasure > 0.05f) {
						if(!hitSound.isPlaying) {
							// Volume grows with impact speed (clamped to 2.5..8), is multiplied by
							// HitMeasure, and is zeroed when sound is off. A sound already playing
							// is not restarted.
							hitSound.volume = Mathf.Clamp(col.relativeVelocity.magnitude, 2.5f, 8.0f)  * HitMeasure * (Globals.SoundOn ? 1 : 0);
 							hitSound.Play();
						} 
					}
				}
			}
		}
	}

	// play sound
	void OnCollisionEnter(Collision col) {
		if(col.relativeVelocity.magnitude > 0.5f) {
			foreach (ContactPoint c in col.contacts) {				
				if(c.thisCollider.name == "WheelColliders" || c.otherCollider.name == "WheelColliders") {
					HitMeasure = - Vector3.Dot(c.normal, Vector3.Normalize(rigidbody.velocity));
					if(HitMeasure > 0.05f) {
						if(!hitSound.isPlaying) {
							hitSound.volume = Mathf.Clamp(col.relativeVelocity.magnitude, 2.5f, 8.0f) * HitMeasure * (Globals.SoundOn ? 1 : 0);
 							hitSound.Play();
						} 
					}
				}
			}
		}
	}
	
	// The player's ship is driven by the player's axes at each physics step.
	protected virtual void FixedUpdate(){
		DoPhysics(Input.GetAxis("Vertical"), Input.GetAxis("Horizontal"));
	}

	// physics e.a.
	public void DoPhysics(float acceleration, float steering){
		accel = acceleration;
		steer = steering;
		//grounded counter
		if(!touching){
			// At 1.9 per second the counter takes about half a second to go from 0 to 1, so grip
			// builds and fades gradually.
			groundedCounter = Mathf.Clamp(groundedCounter - Time.deltaTime * 1.9f, 0,1);
		}else{
			groundedCounter = Mathf.Clamp(groundedCounter + Time.deltaTime * 1.9f, 0,1);
		}
		//steering
		if(steer != 0) {
			// Turn rate in degrees per second is steer times steerangle, plus
			// ExtraSteerWhenSlipping scaled by how sideways the ship moves while on a surface. For
			// example, steer 1, steerangle 100, travelDirection 0.5 and extra 40 give 120.
			deltaRotation = Quaternion.Euler(eulerAngleVelocity * Time.deltaTime * steer * (steerangle + (touching?(1-Mathf.Abs(travelDirection)) * ExtraSteerWhenSlipping:0)));
			rigidbody.MoveRotation(rigidbody.rotation * deltaRotation);
		}
		//accelPitch calc
		float dampTarget = accel;
		float sVelocity = 0;
		// sVelocity starts at 0 on each call. sValue follows accel, and the flames below turn on
		// once it passes 0.8.
		sValue = Mathf.SmoothDamp(sValue, dampTarget, ref sVelocity, 0.05f);
		//acceleration sound
		float flamevol = accel;
		flameLoop.volume = Globals.SoundOn ? flamevol : 0;
		// Pitch reaches 1 at half of maxSpeed; with maxSpeed 25 and a speed of 10 it is 0.8.
		flameLoop.pitch = Mathf.Clamp(rigidbody.velocity.magnitude / maxSpeed * 2,0.1f,1);
		//flameEmitter
		if(sValue > 0.8f) {
			for(int i = 0;i<parts.Length;i++){
				parts[i].emit = true;
			}
		}else{
			for(int i = 0;i<parts.Length;i++){
				parts[i].emit = false;
			}
		}
		//COM
		rigidbody.centerOfMass = com;
		//check wether touching surface
		if(touching){
			//orient velocity wrt direction of ship
			VelocityNormalised = Vector3.Normalize(rigidbody.velocity);
			travelDirection = Vector3.Dot(VelocityNormalised, transform.forward);
			// Pushing the way the ship already travels accelerates, and pushing against it brakes.
			// At rest the normalised velocity is zero, so travelDirection is 0 and counts as
			// forward, and reverse input from rest goes through the brake branch.
			if((travelDirection < 0 && accel < 0) ||
			   (travelDirection >= 0 && accel >= 0)){
				inputStrength = accelCurve.Evaluate(rigidbody.velocity.magnitude / maxSpeed);
				if(travelDirection < 0) inputStrength *= 0.65f;
				rigidbody.AddRelativeForce(Vector3.forward * accel * inputStrength * enginespeed);
			}else{
				//brake
				inputStrength = brakeCurve.Evaluate(rigidbody.velocity.magnitude / maxSpeed);
				rigidbody.AddRelativeForce(Vector3.forward * accel * inputStrength * brakespeed);
			}
		}else { // if not touching
			//orient velocity wrt direction of ship, but FLATTENED
			VelocityNormalised = Vector3.Normalize(new Vector3(rigidbody.velocity.x, 0, rigidbody.velocity.z));
			travelDirection = Vector3.Dot(VelocityNormalised, transform.forward);
			if((travelDirection < 0 && accel < 0) ||
			   (travelDirection >= 0 && accel >= 0)){
				// In the air the speed fraction is scaled by travelDirection's size, so a sideways drift
				// reads as slow and gets more thrust.
				inputStrength = accelCurve.Evaluate(rigidbody.velocity.magnitude / maxSpeed * Mathf.Abs(travelDirection));
				if(travelDirection < 0) inputStrength *= 0.65f;
				rigidbody.AddRelativeForce(Vector3.forward * accel * inputStrength * enginespeedAir);
			}else{
				//brake
				inputStrength = brakeCurve.Evaluate(rigidbody.velocity.magnitude / maxSpeed * -travelDirection);
				rigidbody.AddRelativeForce(Vector3.forward * accel * inputStrength * brakespeedAir);
			}
		}
		//DO TRAILS
		if(travelDirection < 0){
			
			if(!Backwards){
				foreach (TrailRenderer tr in trails) {
					tr.enabled = false;
				}
				Backwards = true;
			}
			
		}else{
			if(Backwards){
				foreach (TrailRenderer tr in trails) {
					tr.enabled = true;
				}
				Backwards = false;
			}
			//change color
			if(TrailMat != null){
				VelocityNormalised = Vector3.Normalize(rigidbody.velocity);
				// travelDirection is recomputed here from the full velocity, overwriting the
				// flattened airborne value, and the friction loop below uses this value. The tint
				// runs from colorEnd at 0 to colorStart at 1.
				travelDirection = Vector3.Dot(VelocityNormalised, transform.forward);
				TrailMat.SetColor("_TintColor", Color.Lerp(colorEnd, colorStart, travelDirection));
			}
		}
		//change wheel friction curves
		for (int i = 0; i < 4; i++) {
			//sideways
			fc = col[i].sidewaysFriction;
			fc.extremumSlip = 1f;
			fc.extremumValue = 2000;
			fc.asymptoteSlip = 2;
			fc.asymptoteValue = 1000;
			// Fully grounded and moving straight gives 0.015 + 0.25 = 0.265. Grounded at
			// travelDirection 0.5, the slip term takes about 0.2 off, leaving about 0.065. With
			// the counter at 0, the clamp keeps only the 0.015 floor.
			fc.stiffness = 0.015f + Mathf.Clamp(((groundedCounterCurve.Evaluate(groundedCounter) * 0.25f) -
							(slipCurve.Evaluate(Mathf.Abs(travelDirection))) * 0.2f), 0, 1);
			col[i].sidewaysFriction = fc;
			//forward
			fc = col[i].forwardFriction;
			fc.extremumSlip = 1f;
			fc.extremumValue = 2000;
			fc.asymptoteSlip = 2;
			fc.asymptoteValue = 1000;
			fc.stiffness = 0.015f + Mathf.Clamp(((groundedCounterCurve.Evaluate(groundedCounter) * 0.25f) -
							(slipCurve.Evaluate(Mathf.Abs(travelDirection))) * 0.2f), 0, 1);
			col[i].forwardFriction = fc;
		}
		// Cleared so the next step counts as airborne unless a collision callback raises it again.
		touching = false;
	}

	public void ResumeSounds()
	{
		flameLoop.Play();
	}
	
	public void StopSounds()
	{
		flameLoop.Stop();
	}

	//temp values
	float inputStrength;
	Vector3 VelocityNormalised = Vector3.zero;
	
	Vector3 eulerAngleVelocity;
	Quaternion deltaRotation;

	WheelFrictionCurve fc;
}
