/*
 * Race tests start a fresh game, create a profile, give it silver on the first track, pick a ship
 * and the first track, and return the spawned "Ship" object. The stub engine detects no
 * collisions, so Contact builds a one-point Collision on the ship's first wheel collider, and
 * tests deliver it through SendMessage. Each test then advances frames with "wait" and checks
 * motion, camera, friction or printed sounds.
 */
using UnityEngine;
using Xunit;

public class RaceTests {

	/// <summary>A new profile with silver on E1 races the ship chosen on E1.</summary>
	static GameObject Race(int ship){
		Play.Start("click - Create New -", "type Ann", "key Return");
		// Silver on E1 is what unlocks ship 1, so that Race(1) can select it.
		Globals.medals[0] = 2;
		// Ship 0 takes "wait 1" in place of "click >", which keeps the same command sequence;
		// "wait 60" lets the ship slide finish before Select Ship.
		Play.Run("click Start Racing", ship == 1 ? "click >" : "wait 1", "wait 60", "click Select Ship", "click 426 311");
		return Play.Find("Ship");
	}

	static Collision Contact(GameObject ship, Vector3 relativeVelocity, Vector3 normal){
		ContactPoint c = new ContactPoint { point = new Vector3(1, 2, 3), normal = normal, thisCollider = ship.GetComponent<Ship>().col[0] };
		return new Collision { relativeVelocity = relativeVelocity, contacts = new[] { c } };
	}

	[Fact]
	public void RaceSpawnsTheChosenShipFollowedByTheCamera(){
		GameObject ship = Race(1);
		Assert.Equal("E1 - 8-track", Engine.loadedLevelName);
		Assert.Equal(70, ship.GetComponent<Ship>().steerangle);
		Assert.Single(Engine.objects, g => g.GetComponent<Ship>() != null);
		// GetComponentsInChildren lists the root's transform first, so index 1 is the first child,
		// and a length of 2 means the chosen model is the only child.
		Assert.Equal("Model 1", Play.Find("ShipSelector").GetComponentsInChildren(typeof(Transform))[1].name);
		Assert.Equal(2, Play.Find("ShipSelector").GetComponentsInChildren(typeof(Transform)).Length);
		Assert.Contains("sound: song 1", Play.Printed());

		// Every wheel collider gets the same rpm, so the wheel turns at a fixed rate over the next
		// 50 frames.
		foreach(WheelCollider w in ship.GetComponentsInChildren(typeof(WheelCollider))) w.rpm = 600;
		Play.Run("wait 50");
		Assert.Equal(1.02f, CheckpointSystem.laptime, 2);
		Transform cam = Play.Find("Camera").transform;
		// Checks that the camera follows about one unit behind the ship along z, to one decimal.
		Assert.Equal(ship.transform.position.z - 1, cam.position.z, 1);
		Assert.Equal(0.04f, (float)cam.GetComponent<EdgeDetectEffect>().material.properties["_Treshold"], 4);
		// 600 rpm turns the wheel 144 degrees in the 50 frames of a second.
		Assert.Equal(144, Play.Find("Wheel").transform.eulerAngles.z, 1);
	}

	[Fact]
	public void PlayerAxesDriveTheShipAndGripHoldsOnlyWhileTouching(){
		GameObject ship = Race(0);
		WheelCollider wheel = ship.GetComponent<Ship>().col[0];
		Play.Run("axis Vertical 1", "wait 25");
		Assert.InRange(ship.rigidbody.velocity.z, 2, 8);
		Play.Run("axis Horizontal 1", "wait 10", "axis Horizontal 0");
		Assert.InRange(ship.transform.eulerAngles.y, 10, 20);

		// Off the ground the grip sits at 0.015; each contact below comes with its own one-frame
		// wait, so every frame sees a touching contact.
		Assert.Equal(0.015f, wheel.sidewaysFriction.stiffness, 3);
		for(int i = 0; i < 40; i++){
			ship.SendMessage("OnCollisionStay", Contact(ship, Vector3.zero, Vector3.up));
			Play.Run("wait 1");
		}
		Assert.InRange(wheel.sidewaysFriction.stiffness, 0.1f, 0.27f);
		Assert.Equal(wheel.sidewaysFriction.stiffness, wheel.forwardFriction.stiffness);
		// After 40 frames with no contact, the forward grip is back at the airborne value.
		Play.Run("wait 40");
		Assert.Equal(0.015f, wheel.forwardFriction.stiffness, 3);
	}

	[Fact]
	public void BoostPadPushesAlongItsMinusXWhileTheShipIsInside(){
		GameObject ship = Race(0);
		Collider wheel = ship.GetComponent<Ship>().col[0];
		GameObject pad = Play.Find("SpeedBoost");
		// The pad reacts to any of the ship's colliders entering, so the first wheel collider
		// stands in for the ship.
		pad.SendMessage("OnTriggerEnter", wheel);
		Play.Run("wait 10");
		Assert.Contains("sound: speed boost", Play.Printed());
		Vector3 v = ship.rigidbody.velocity;
		// The pad is turned 90 degrees about y, so its -X is world +Z; 70 m/s² for about 0.2 s.
		Assert.InRange(v.z, 10, 16);
		Assert.Equal(0, v.x, 3);

		// Once the ship's last collider is out, the pad pushes no more.
		pad.SendMessage("OnTriggerExit", wheel);
		// This one frame lets the exit take effect before the velocity is sampled. The stub has no
		// gravity or drag, so an unchanged z over the next 10 frames shows the push has stopped.
		Play.Run("wait 1");
		v = ship.rigidbody.velocity;
		Play.Run("wait 10");
		Assert.Equal(v.z, ship.rigidbody.velocity.z, 3);
	}

	[Fact]
	public void ScrapingContactSparksAndImpactsPlayTheHitSound(){
		GameObject ship = Race(0);
		// Clears the output from the race setup, so the assertions below only see sounds from
		// these contacts.
		Play.Printed();
		ship.SendMessage("OnCollisionStay", Contact(ship, new Vector3(0, 0, 5), Vector3.up));
		// A spark counts as live while its emitter's burst lasts, which picks out the spark fired
		// by this contact.
		GameObject spark = Engine.objects.Find(g => g.name == "Spark" && g.GetComponent<ParticleEmitter>().particleCount > 0);
		Assert.Equal(new Vector3(1, 2, 3), spark.transform.position);
		// A scraping OnCollisionStay alone prints no hit sound.
		Assert.DoesNotContain("sound: hit", Play.Printed());

		// Head-on at 3 m/s with an impact of 0.2 gives volume 2.5..8-clamped 3 times 0.2.
		ship.SendMessage("OnCollisionEnter", Contact(ship, new Vector3(0, 0, 3), new Vector3(0, 0.9798f, -0.2f)));
		Assert.Contains("sound: hit", Play.Printed());
		Assert.Equal(0.6f, ship.GetComponent<Ship>().hitSound.volume, 2);
	}
}
