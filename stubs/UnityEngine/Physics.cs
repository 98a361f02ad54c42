// Stand-in for Unity's physics (UnityEngine is not available here): bodies move under their forces and gravity above
// the ground plane y = 0; there is no collision detection and no wheel model, so the host reports contacts and wheel states.
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity, centerOfMass;
		public float mass = 1, sleepVelocity;
		public bool isKinematic, useGravity = true, freezeRotation;

		public Vector3 position { get { return transform.position; } }
		public Quaternion rotation { get { return transform.rotation; } }

		public void AddForce( Vector3 force, ForceMode mode = ForceMode.Force )
		{
			if ( mode == ForceMode.Force || mode == ForceMode.Impulse )
				force /= mass;
			if ( mode == ForceMode.Force || mode == ForceMode.Acceleration )
				force *= Time.deltaTime;
			velocity += force;
		}

		// No rotation is simulated, so the position of the force does not matter.
		public void AddForceAtPosition( Vector3 force, Vector3 position, ForceMode mode ) { AddForce( force, mode ); }

		public void Sleep() { velocity = angularVelocity = Vector3.zero; }
	}

	public class Collider : Component
	{
		public bool isTrigger, enabled = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
	}

	public class CapsuleCollider : Collider { }

	public class CharacterController : Collider { }

	public struct WheelHit
	{
		public float forwardSlip, sidewaysSlip;
	}

	public struct WheelFrictionCurve
	{
		public float stiffness;
		public override string ToString() { return "stiffness " + stiffness.ToString( "0.####" ); }
	}

	public class WheelCollider : Collider
	{
		// Set by the host: there is no wheel model.
		public float rpm, forwardSlip, sidewaysSlip;
		public bool isGrounded;
		public float motorTorque, brakeTorque, steerAngle;
		public WheelFrictionCurve forwardFriction = new WheelFrictionCurve { stiffness = 1 };
		public WheelFrictionCurve sidewaysFriction = new WheelFrictionCurve { stiffness = 1 };

		public bool GetGroundHit( out WheelHit hit )
		{
			hit = new WheelHit { forwardSlip = forwardSlip, sidewaysSlip = sidewaysSlip };
			return isGrounded;
		}
	}

	public class Collision
	{
		public readonly Transform transform;
		internal Collision( GameObject other ) { transform = other.transform; }
	}

	public class ControllerColliderHit
	{
		public readonly Transform transform;
		internal ControllerColliderHit( GameObject other ) { transform = other.transform; }
	}

	public static class Physics
	{
		/// <summary>
		/// Gravity is fixed here, while Unity's Physics.gravity can be set.
		/// </summary>
		public static readonly Vector3 gravity = new Vector3( 0, -9.81f, 0 );

		internal static void Step()
		{
			// Only velocity moves bodies: angularVelocity, freezeRotation and centerOfMass are
			// never applied, so nothing turns under physics here as it would in Unity.
			foreach ( Rigidbody body in PlayerLoop.Active<Rigidbody>().Where( b => !b.isKinematic ) )
			{
				if ( body.useGravity )
					body.velocity += gravity * Time.deltaTime;
				Vector3 position = body.position + body.velocity * Time.deltaTime;
				bool grounded = position.y <= 0;
				if ( grounded )
				{
					position.y = 0;
					body.velocity.y = Mathf.Max( body.velocity.y, 0 );
				}
				body.transform.position = position;
				// OnCollisionStay gets null here, where Unity passes a Collision describing the
				// contact.
				if ( grounded )
					body.gameObject.SendMessage( "OnCollisionStay", null );
			}
		}

		// The host's report that other's collider begins or ends contact with target's.
		public static void Contact( GameObject target, GameObject other, bool begins )
		{
			Collider a = target.GetComponent<Collider>(), b = other.GetComponent<Collider>();
			if ( a.isTrigger || b.isTrigger )
			{
				target.SendMessage( begins ? "OnTriggerEnter" : "OnTriggerExit", b, typeof( Collider ) );
				other.SendMessage( begins ? "OnTriggerEnter" : "OnTriggerExit", a, typeof( Collider ) );
				return;
			}
			target.SendMessage( begins ? "OnCollisionEnter" : "OnCollisionExit", new Collision( other ), typeof( Collision ) );
			other.SendMessage( begins ? "OnCollisionEnter" : "OnCollisionExit", new Collision( target ), typeof( Collision ) );
			if ( begins && a is CharacterController )
				target.SendMessage( "OnControllerColliderHit", new ControllerColliderHit( other ), typeof( ControllerColliderHit ) );
			if ( begins && b is CharacterController )
				other.SendMessage( "OnControllerColliderHit", new ControllerColliderHit( target ), typeof( ControllerColliderHit ) );
		}
	}
}
