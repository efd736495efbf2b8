// A stand-in for the Unity engine, which these machines lack: the objects of a scene and their
// components, with only the members that the scripts in src/ call and the host needs.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		public string name;

		/// <summary>
		/// Copies a prefab or scene object with its components and children into the scene at once.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject o=(GameObject)original;
			GameObject copy=o.copy(position-o.transform.position);
			copy.transform.rotation=rotation;
			return copy;
		}

		public static void Destroy(Object obj) {
			GameObject o=(GameObject)obj;
			Engine.objects.Remove(o);
			foreach (MonoBehaviour script in o.components.OfType<MonoBehaviour>())
				script.StopAllCoroutines();
			foreach (GameObject child in o.children)
				Destroy(child);
		}

		internal Object clone() {
			return (Object)MemberwiseClone();
		}
	}

	/// <summary>
	/// In the scene while it is in Engine.objects; a prefab is one that the host leaves out.
	/// </summary>
	public class GameObject : Object {
		public string tag="Untagged";
		public Transform transform;
		public List<Component> components=new List<Component>();
		public List<GameObject> children=new List<GameObject>();

		public GameObject(string name) {
			this.name=name;
			transform=AddComponent<Transform>();
		}

		public T AddComponent<T>() where T : Component, new() {
			T component=new T();
			component.gameObject=this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() {
			foreach (Component component in components)
				if (component is T found)
					return found;
			return default(T);
		}

		public static GameObject FindWithTag(string tag) {
			return Engine.objects.Find(o => o.tag==tag);
		}

		internal GameObject copy(Vector3 offset) {
			GameObject o=(GameObject)clone();
			o.components=components.Select(c => (Component)c.clone()).ToList();
			foreach (Component component in o.components) {
				component.gameObject=o;
				if (component is MonoBehaviour script) {
					script.started=false;
					script.routines=new List<(IEnumerator, double)>();
				}
			}
			o.transform=o.GetComponent<Transform>();
			o.transform.position=transform.position+offset;
			Engine.objects.Add(o);
			o.children=children.Select(c => c.copy(offset)).ToList();
			return o;
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component {
		public bool enabled=true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;
		internal List<(IEnumerator routine, double wake)> routines=new List<(IEnumerator, double)>();

		/// <summary>
		/// Runs the routine up to its first yield now; the engine resumes it once its wait has passed.
		/// </summary>
		public void StartCoroutine(IEnumerator routine) {
			if (routine.MoveNext())
				routines.Add((routine, Engine.time+((routine.Current as WaitForSeconds)?.seconds ?? 0)));
		}

		public void StopAllCoroutines() {
			routines.Clear();
		}

		internal void resume() {
			foreach (var pending in routines.ToArray())
				if (Engine.time>=pending.wake-1e-4 && routines.Remove(pending))
					StartCoroutine(pending.routine);
		}
	}

	public class WaitForSeconds {
		public float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds=seconds;
		}
	}

	public class Transform : Component {
		public Vector3 position;
		private Quaternion q=new Quaternion(0,0,0,1);

		/// <summary>
		/// Kept normalized; the scripts pass new Quaternion(0,0,0,0), which stands for no rotation.
		/// </summary>
		public Quaternion rotation {
			get { return q; }
			set {
				float length=System.MathF.Sqrt(value.x*value.x+value.y*value.y+value.z*value.z+value.w*value.w);
				q=length<1e-6f ? new Quaternion(0,0,0,1) : new Quaternion(value.x/length,value.y/length,value.z/length,value.w/length);
			}
		}

		/// <summary>
		/// The scene is flat, so only the turn about z is read: 0 to 360 degrees.
		/// </summary>
		public Vector3 eulerAngles {
			get { return new Vector3(0,0,(Mathf.Atan2(q.z,q.w)*2*Mathf.Rad2Deg+360)%360); }
		}
	}
}
