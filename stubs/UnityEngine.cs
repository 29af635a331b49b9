// Stand-in for the Unity engine, which can't run here: only the members that src/ calls, plus the
// few that the example host needs to drive them (marked "example"). Not Unity's own code.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public class Component {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component {
		public bool enabled=true;
	}

	public class MonoBehaviour : Behaviour {
	}

	public class GameObject {
		public string name;
		public Transform transform=new Transform();
		public readonly List<Component> components=new List<Component>(); // example
		private readonly GameObject parent;
		private bool active=true;

		public GameObject(string name, GameObject parent=null) { // example
			this.name=name;
			this.parent=parent;
		}

		/// <summary>False while this object or any parent is inactive.</summary>
		public bool activeInHierarchy { get { return active && (parent==null || parent.activeInHierarchy); } }

		public void SetActive(bool value) { active=value; }

		public T GetComponent<T>() {
			foreach(Component c in components){ if(c is T){ return (T)(object)c; } }
			return default(T);
		}

		public T AddComponent<T>() where T : Component, new() { // example
			T c=new T();
			c.gameObject=this;
			components.Add(c);
			return c;
		}
	}

	public class Transform {
		public Vector3 position;
		public Quaternion rotation=Quaternion.Euler(0f,0f,0f);

		/// <summary>Turns by the given degrees about the object's own axes.</summary>
		public void Rotate(float x, float y, float z) { rotation=rotation*Quaternion.Euler(x,y,z); }
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x=x; this.y=y; this.z=z; }

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) {
			t=Math.Clamp(t,0f,1f);
			return new Vector3(a.x+(b.x-a.x)*t, a.y+(b.y-a.y)*t, a.z+(b.z-a.z)*t);
		}

		public override string ToString() { return string.Format("({0:F2}, {1:F2}, {2:F2})",x,y,z); }
	}

	public struct Quaternion {
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w) { this.x=x; this.y=y; this.z=z; this.w=w; }

		/// <summary>Degrees about z, then x, then y, as Unity orders them.</summary>
		public static Quaternion Euler(float x, float y, float z) { return Axis(0f,1f,0f,y)*Axis(1f,0f,0f,x)*Axis(0f,0f,1f,z); }

		private static Quaternion Axis(float ax, float ay, float az, float degrees) {
			float s=(float)Math.Sin(degrees*Math.PI/360.0);
			return new Quaternion(ax*s,ay*s,az*s,(float)Math.Cos(degrees*Math.PI/360.0));
		}

		public static Quaternion operator *(Quaternion a, Quaternion b) {
			return new Quaternion(a.w*b.x+a.x*b.w+a.y*b.z-a.z*b.y, a.w*b.y-a.x*b.z+a.y*b.w+a.z*b.x,
				a.w*b.z+a.x*b.y-a.y*b.x+a.z*b.w, a.w*b.w-a.x*b.x-a.y*b.y-a.z*b.z);
		}

		/// <summary>Blends the components by t (clamped to 0..1) and normalizes the result.</summary>
		public static Quaternion Lerp(Quaternion a, Quaternion b, float t) {
			t=Math.Clamp(t,0f,1f);
			Quaternion q=new Quaternion(a.x+(b.x-a.x)*t, a.y+(b.y-a.y)*t, a.z+(b.z-a.z)*t, a.w+(b.w-a.w)*t);
			float length=(float)Math.Sqrt(q.x*q.x+q.y*q.y+q.z*q.z+q.w*q.w);
			return new Quaternion(q.x/length,q.y/length,q.z/length,q.w/length);
		}

		public override string ToString() { return string.Format("({0:F2}, {1:F2}, {2:F2}, {3:F2})",x,y,z,w); }
	}

	public static class Time {
		public const float frameTime=0.02f; // example: the real time of one frame
		public static float timeScale=1f;
		public static float deltaTime { get { return frameTime*timeScale; } }
	}

	public enum KeyCode { None, Escape }

	public static class Input {
		public static KeyCode keyDown, keyUp; // example: the key that goes down or up in this frame

		public static bool GetKeyDown(KeyCode key) { return key==keyDown; }

		public static bool GetKeyUp(KeyCode key) { return key==keyUp; }
	}

	public static class Application {
		public static int loadedLevel;
		public static int levelToLoad=-1; // example: the scene to load after this frame, or -1
		public static bool quit; // example: the program is to end

		public static void LoadLevel(int level) { levelToLoad=level; }

		public static void OpenURL(string url) { Console.WriteLine("[Application] open URL "+url); }

		public static void Quit() {
			Console.WriteLine("[Application] quit");
			quit=true;
		}
	}

	/// <summary>Kept in memory for the run; a missing key reads 0.</summary>
	public static class PlayerPrefs {
		private static readonly Dictionary<string,float> floats=new Dictionary<string,float>();
		private static readonly Dictionary<string,int> ints=new Dictionary<string,int>();

		public static float GetFloat(string key) { return floats.GetValueOrDefault(key); }

		public static void SetFloat(string key, float value) { floats[key]=value; }

		public static int GetInt(string key) { return ints.GetValueOrDefault(key); }

		public static void SetInt(string key, int value) { ints[key]=value; }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Mathf {
		public static float Abs(float f) { return Math.Abs(f); }
	}

	public struct WheelHit {
		public float sidewaysSlip;
	}

	public class WheelCollider : Component {
		public float sidewaysSlip; // example: what the car physics gives while the player drives

		public bool GetGroundHit(out WheelHit hit) {
			hit=new WheelHit { sidewaysSlip=sidewaysSlip };
			return true;
		}
	}
}

namespace UnityEngine.UI {

	/// <summary>General and MainMenu import this namespace and use nothing from it; this keeps it in being.</summary>
	internal class Placeholder {
	}
}
