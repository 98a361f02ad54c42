// Stand-in for Unity's object model (UnityEngine is not available here): objects, components, behaviours and transforms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
		internal bool destroyed;

		// False once destroyed, like Unity's null check.
		public static implicit operator bool( Object o ) { return !ReferenceEquals( o, null ) && !o.destroyed; }

		internal Object Copy() { return (Object)MemberwiseClone(); }

		// The clone is named "name(Clone)" and is active even when the original is not.
		public static Object Instantiate( Object original, Vector3 position, Quaternion rotation )
		{
			Component component = original as Component;
			GameObject source = component ? component.gameObject : (GameObject)original;
			GameObject clone = source.Clone( null );
			clone.name = source.name + "(Clone)";
			// Unity's Instantiate gives the clone the original's active state instead.
			clone.active = true;
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			return component ? clone.GetComponent( original.GetType() ) : (Object)clone;
		}

		// Takes effect at the end of the frame.
		public static void Destroy( Object obj ) { PlayerLoop.destroying.Add( obj ); }

		// Every loaded object or component of the type, inactive ones too.
		public static Object[] FindObjectsOfType( Type type )
		{
			// Unity's FindObjectsOfType leaves out inactive objects and their components.
			return PlayerLoop.objects.SelectMany( o => o.components.Cast<Object>().Prepend( o ) ).Where( type.IsInstanceOfType ).ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		// Unity 3's flag of this object alone: children keep their own.
		public bool active = true;
		internal readonly List<Component> components = new List<Component>();

		public GameObject( string name )
		{
			this.name = name;
			PlayerLoop.objects.Add( this );
			AddComponent<Transform>();
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public GameObject gameObject { get { return this; } }

		public T AddComponent<T>() where T : Component { return (T)AddComponent( typeof( T ) ); }

		Component AddComponent( Type type )
		{
			foreach ( RequireComponent required in type.GetCustomAttributes( typeof( RequireComponent ), true ) )
				if ( GetComponent( required.type ) == null )
					AddComponent( required.type );
			// Unity runs Awake inside AddComponent, but no script method is called here.
			Component component = (Component)Activator.CreateInstance( type );
			component.gameObject = this;
			components.Add( component );
			return component;
		}

		public Component GetComponent( Type type ) { return components.Find( type.IsInstanceOfType ); }
		public Component GetComponent( string type ) { return components.Find( c => c.GetType().Name == type ); }
		public T GetComponent<T>() where T : Component { return (T)GetComponent( typeof( T ) ); }
		public Component[] GetComponents( Type type ) { return components.Where( type.IsInstanceOfType ).ToArray(); }

		public void SetActiveRecursively( bool state )
		{
			active = state;
			foreach ( Transform child in transform.children )
				child.gameObject.SetActiveRecursively( state );
		}

		public void SendMessage( string methodName, object value, Type parameterType = null )
		{
			foreach ( MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray() )
				PlayerLoop.Call( behaviour, methodName, value, parameterType );
		}

		/// <summary>
		/// An undefined tag just finds nothing here, whereas Unity throws for a tag that is not
		/// defined in the project.
		/// </summary>
		public static GameObject FindWithTag( string tag ) { return PlayerLoop.objects.Find( o => o.active && o.tag == tag ); }

		internal GameObject Clone( Transform parent )
		{
			GameObject copy = new GameObject( name );
			copy.tag = tag;
			copy.active = active;
			copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			foreach ( Component component in components.Skip( 1 ) )
			{
				// This is a shallow copy: fields that point at the original or its children keep
				// pointing there, whereas Unity's Instantiate redirects such references to the
				// matching parts of the clone.
				Component clone = (Component)component.Copy();
				clone.gameObject = copy;
				MonoBehaviour behaviour = clone as MonoBehaviour;
				if ( behaviour != null )
					behaviour.awoken = behaviour.started = false;
				copy.components.Add( clone );
			}
			foreach ( Transform child in transform.children )
				child.gameObject.Clone( copy.transform );
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public bool active { get { return gameObject.active; } set { gameObject.active = value; } }

		public bool CompareTag( string tag ) { return gameObject.tag == tag; }
		public Component GetComponent( Type type ) { return gameObject.GetComponent( type ); }
		public Component GetComponent( string type ) { return gameObject.GetComponent( type ); }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

		public Component GetComponentInChildren( Type type ) { return GetComponentsInChildren( type ).FirstOrDefault(); }

		public Component[] GetComponentsInChildren( Type type )
		{
			IEnumerable<Component> found = gameObject.components.Where( type.IsInstanceOfType );
			return found.Concat( transform.children.SelectMany( child => child.GetComponentsInChildren( type ) ) ).ToArray();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void StartCoroutine( IEnumerator routine ) { PlayerLoop.StartCoroutine( this, routine ); }

		public static void print( object message ) { Debug.Log( message ); }
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;

		// Keeps the world pose, as Unity does.
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 worldPosition = position;
				Quaternion worldRotation = rotation;
				if ( parentTransform != null )
					parentTransform.children.Remove( this );
				parentTransform = value;
				if ( value != null )
					value.children.Add( this );
				position = worldPosition;
				rotation = worldRotation;
			}
		}

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
			set { localPosition = parentTransform == null ? value : Quaternion.Inverse( parentTransform.rotation ) * ( value - parentTransform.position ); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse( parentTransform.rotation ) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } }

		public void Rotate( float xAngle, float yAngle, float zAngle ) { localRotation = localRotation * Quaternion.Euler( xAngle, yAngle, zAngle ); }
		public void Rotate( Vector3 eulerAngles ) { Rotate( eulerAngles.x, eulerAngles.y, eulerAngles.z ); }

		// Unity 3's form: a world axis through the object's own position, the angle in radians.
		public void RotateAround( Vector3 axis, float angle ) { rotation = Quaternion.AngleAxis( angle * Mathf.Rad2Deg, axis ) * rotation; }

		public Vector3 TransformDirection( Vector3 direction ) { return rotation * direction; }
	}

	[AttributeUsage( AttributeTargets.Class, AllowMultiple = true )]
	public class RequireComponent : Attribute
	{
		public readonly Type type;
		public RequireComponent( Type type ) { this.type = type; }
	}

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu( string menuName ) { }
	}

	public static class Debug
	{
		public static void Log( object message ) { Console.WriteLine( message ); }
	}
}
