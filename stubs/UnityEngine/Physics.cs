// Stands in for the Unity engine: rigid bodies, colliders and contacts. There is no gravity and
// no collision detection: contacts reach a script only when its caller sends them.
namespace UnityEngine {

	public enum RigidbodyInterpolation { None, Interpolate }

	public class Rigidbody : Component {
		public Vector3 velocity;
		public Vector3 centerOfMass;
		public float mass = 1;
		public RigidbodyInterpolation interpolation;
		Vector3 force;
		Quaternion? nextRotation;

		public Quaternion rotation { get { return nextRotation ?? transform.rotation; } }
		public void MoveRotation(Quaternion rot){ nextRotation = rot; }
		public void AddForce(Vector3 f){ force += f; }
		public void AddRelativeForce(Vector3 f){ force += transform.rotation * f; }

		/// <summary>One physics step: the forces since the last one turn into velocity, and velocity into position.</summary>
		internal void Step(float dt){
			if(nextRotation.HasValue) transform.rotation = nextRotation.Value;
			nextRotation = null;
			velocity += force / mass * dt;
			force = Vector3.zero;
			transform.position += velocity * dt;
		}
	}

	public class Collider : Component {
	}

	public struct WheelFrictionCurve {
		public float extremumSlip, extremumValue, asymptoteSlip, asymptoteValue, stiffness;
	}

	public class WheelCollider : Collider {
		public WheelFrictionCurve forwardFriction;
		public WheelFrictionCurve sidewaysFriction;
		public float rpm;
	}

	public struct ContactPoint {
		public Vector3 point;
		public Vector3 normal;
		public Collider thisCollider;
		public Collider otherCollider;
	}

	public class Collision {
		public Vector3 relativeVelocity;
		public ContactPoint[] contacts;
	}

	public struct RaycastHit {
		public Vector3 point;
		public Vector3 normal;
		public Vector2 textureCoord;
		public Transform transform;
	}

	public static class Physics {
		/// <summary>Nothing is there to hit.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance){
			hitInfo = new RaycastHit();
			return false;
		}
	}
}
