/*
 * Keeps a pool of 30 spark emitters made in Start. While the body rubs against something above
 * relative speed 2, it moves a free emitter to a contact point and fires it. FixedUpdate re-arms
 * fireThisFrame every step, and emitting clears it, which limits sparks per step.
 */
using System;
using UnityEngine;

public class Sparks : MonoBehaviour
{
	
	public GameObject sparks;
	
	private bool fireThisFrame = false;
	private int counter = 0;
	private int maxSparks = 30;
	private ParticleEmitter[] pe;
	Quaternion rot;
	Vector3 pos;
	float travelDirection;

	// Use this for initialization
	void Start ()
	{
		pe = new ParticleEmitter[maxSparks];
		for(int i = 0;i<maxSparks;i++){
			GameObject go = Instantiate(sparks) as GameObject;
			pe[i] = go.GetComponent<ParticleEmitter>();
			pe[i].emit = false;
		}
	}

	ParticleEmitter FindFreeParticleEmmiter(){
		for(int i = 0;i<maxSparks;i++){
			// An emitter with no live particles counts as free. When all 30 are busy, null comes
			// back and that spark is skipped.
			if(pe[i].particleCount == 0){
				return pe[i];
			}
		}
		return null;
	}

	ParticleEmitter freePE;
	void FixedUpdate(){

		counter ++;
		if(counter == 1){
			fireThisFrame = true;
			counter = 0;
		}
	}
	
	void OnCollisionStay(Collision info) {

		if(fireThisFrame){
			if(info.relativeVelocity.magnitude > 2) {

				foreach (ContactPoint c in info.contacts){
					if(fireThisFrame){
						if( (c.thisCollider.name == "WheelColliders") || 
						    (c.thisCollider.name == "BodyCollider") ){
							// The emitter's up axis is turned to the contact normal so the sparks
							// fly off the surface.
							rot = Quaternion.FromToRotation(Vector3.up, c.normal);
							pos = c.point;
							freePE = FindFreeParticleEmmiter();
							if(freePE != null){
								freePE.transform.position = pos;
								freePE.transform.rotation = rot;
								freePE.Emit();
							}
							fireThisFrame = false;
						}
						Vector3 VelocityNormalised = Vector3.Normalize(rigidbody.velocity);
						travelDirection = Vector3.Dot(VelocityNormalised,transform.forward);
						// Below 0.98 the ship moves more than about 11 degrees off its axis. The
						// flag is checked only at the loop test, so the same contact can fire here
						// too.
						if(Mathf.Abs(travelDirection) < 0.98){
							rot = Quaternion.FromToRotation(Vector3.up, c.normal);
							pos = c.point;
							freePE = FindFreeParticleEmmiter();
							if(freePE != null){
								freePE.transform.position = pos;
								freePE.transform.rotation = rot;
								freePE.Emit();
							}
							fireThisFrame = false;
						}
					}
				}
			}
		}
	}


}
