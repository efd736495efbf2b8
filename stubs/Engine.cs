// A stand-in for the Unity engine, which these machines lack: the frame loop, input, scene loading
// and the components that the scripts in src/ use. Sound and screen are text on standard output.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	/// <summary>
	/// The scene and its frames; the host fills levels in build order and loads the first.
	/// </summary>
	public static class Engine {
		public static (string name, Action build)[] levels;
		public static List<GameObject> objects=new List<GameObject>();
		public static double time;
		public static bool quit;
		private static HashSet<(Collider2D, Collider2D)> touching=new HashSet<(Collider2D, Collider2D)>();

		public static void load(int level) {
			objects.Clear();
			touching.Clear();
			Application.loadedLevel=level;
			levels[level].build();
			print("scene: "+levels[level].name);
		}

		public static void run(float seconds) {
			for (int i=0; i<Math.Round(seconds/Time.deltaTime) && !quit; i++)
				frame();
		}

		/// <summary>
		/// Start, FixedUpdate, rigidbodies, triggers, Update, coroutines, then a pending scene load.
		/// </summary>
		public static void frame() {
			time+=Time.deltaTime;
			foreach (MonoBehaviour script in scripts().Where(s => !s.started)) {
				script.started=true;
				call(script,"Start");
			}
			// Scripts added from here on start next frame, so the list holds for the rest of this one.
			List<MonoBehaviour> running=scripts();
			foreach (MonoBehaviour script in running)
				call(script,"FixedUpdate");
			foreach (GameObject o in objects) {
				Rigidbody2D body=o.GetComponent<Rigidbody2D>();
				if (body!=null)
					o.transform.position+=new Vector3(body.velocity.x*Time.deltaTime,body.velocity.y*Time.deltaTime,0);
			}
			triggers();
			foreach (MonoBehaviour script in running)
				call(script,"Update");
			foreach (MonoBehaviour script in running)
				script.resume();
			if (Application.next>=0) {
				int level=Application.next;
				Application.next=-1;
				load(level);
			}
		}

		public static void print(string line) {
			Console.WriteLine(line);
		}

		private static List<MonoBehaviour> scripts() {
			return objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
		}

		/// <summary>
		/// Calls a script's own method by name, as the engine does, if it is still in the scene.
		/// </summary>
		private static void call(MonoBehaviour script, string method, params object[] args) {
			if (script.started && objects.Contains(script.gameObject))
				script.GetType().GetMethod(method,BindingFlags.Instance|BindingFlags.Public|BindingFlags.NonPublic)?.Invoke(script,args);
		}

		/// <summary>
		/// Sends OnTriggerEnter2D to both sides when two circles begin to overlap.
		/// </summary>
		private static void triggers() {
			List<Collider2D> colliders=objects.Select(o => o.GetComponent<Collider2D>()).Where(c => c!=null).ToList();
			for (int i=0; i<colliders.Count; i++)
				for (int j=i+1; j<colliders.Count; j++) {
					Collider2D a=colliders[i], b=colliders[j];
					if (!objects.Contains(a.gameObject) || !objects.Contains(b.gameObject))
						continue;
					if (Vector3.Distance(a.transform.position,b.transform.position)>=a.radius+b.radius)
						touching.Remove((a,b));
					else if (touching.Add((a,b)))
						foreach ((Collider2D self, Collider2D other) in new[] { (a,b), (b,a) })
							foreach (MonoBehaviour script in self.gameObject.components.OfType<MonoBehaviour>())
								call(script,"OnTriggerEnter2D",other);
				}
		}
	}

	public static class Time {
		public static float deltaTime=0.02f;
	}

	public static class Screen {
		public static int width=1280, height=720;
	}

	public static class Application {
		public static int loadedLevel;
		internal static int next=-1;

		public static void LoadLevel(int index) {
			next=index;
		}

		public static void LoadLevel(string name) {
			next=Array.FindIndex(Engine.levels,l => l.name==name);
		}

		public static void Quit() {
			Engine.print("quit");
			Engine.quit=true;
		}
	}

	/// <summary>
	/// Axes stay as the host sets them; a button or key is down for the one frame the host runs.
	/// </summary>
	public static class Input {
		public static Dictionary<string, float> axes=new Dictionary<string, float>();
		public static HashSet<string> down=new HashSet<string>();

		public static float GetAxisRaw(string axisName) {
			return axes.GetValueOrDefault(axisName);
		}

		public static bool GetButtonDown(string buttonName) { return down.Contains(buttonName); }
		public static bool GetButton(string buttonName) { return down.Contains(buttonName); }
		public static bool GetKey(string name) { return down.Contains(name); }
	}

	public class Camera : Behaviour {
		public float orthographicSize=5;

		public static Camera main { get { return GameObject.FindWithTag("MainCamera").GetComponent<Camera>(); } }
	}

	/// <summary>
	/// A blank placeholder: only its name is played.
	/// </summary>
	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public void PlayOneShot(AudioClip clip) {
			Engine.print("sound: "+clip.name);
		}
	}

	public class Rigidbody2D : Component {
		public Vector2 velocity;
	}

	/// <summary>
	/// Every collider is a trigger circle of this radius.
	/// </summary>
	public class Collider2D : Behaviour {
		public float radius=0.5f;
	}

	public class TextMesh : Component {
		public string text="";
	}

	public class SpriteRenderer : Behaviour {
	}

	public class Animator : Behaviour {
		public string state;

		public void Play(string stateName) {
			state=stateName;
		}
	}
}
