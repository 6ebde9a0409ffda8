// Stand-in for the Unity engine, with PlayerLoop for its player loop, which scripts never call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;

namespace UnityEngine {

	public class Object {

		public static Object FindObjectOfType(Type type) {
			// Returns the first added match even when its GameObject is inactive, whereas Unity's
			// skips objects on inactive GameObjects.
			return PlayerLoop.s_Components.Find(type.IsInstanceOfType);
		}
	}

	public class GameObject {

		public bool activeSelf = true;
		private string m_Name;

		public GameObject(string name) {
			m_Name = name;
		}

		public void SetActive(bool value) {
			if(activeSelf != value) {
				activeSelf = value;
				Console.WriteLine(m_Name + (value ? " shown" : " hidden"));
			}
		}

		public T AddComponent<T>() where T : MonoBehaviour, new() {
			T component = new T();
			component.gameObject = this;
			PlayerLoop.s_Components.Add(component);
			PlayerLoop.Call(component, "Awake");
			return component;
		}
	}

	public class MonoBehaviour : Object {

		public GameObject gameObject;
		internal bool m_Started;

		public void StartCoroutine(IEnumerator routine) {
			PlayerLoop.Resume(routine);
		}
	}

	public class HideInInspector : Attribute {
	}

	public class WaitForSeconds {

		internal float m_Seconds;

		public WaitForSeconds(float seconds) {
			m_Seconds = seconds;
		}
	}

	public static class Debug {

		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}

	// Kept in a file in the working folder, so that an answer outlasts the program.
	public static class PlayerPrefs {

		private const string k_File = "PlayerPrefs.txt";
		private static Dictionary<string, int> s_Values = File.Exists(k_File) ? File.ReadAllLines(k_File).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1])) : new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue) {
			int value;
			return s_Values.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value) {
			s_Values[key] = value;
			File.WriteAllLines(k_File, s_Values.Select(pair => pair.Key + "=" + pair.Value));
		}

		public static void DeleteAll() {
			s_Values.Clear();
			File.Delete(k_File);
		}
	}

	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

	public static class Application {

		/// <summary>
		/// This is a settable field here, whereas in Unity it is a read-only property.
		/// </summary>
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
	}

	public class WWW {

		private static HttpClient s_Client = new HttpClient();
		private Task<string> m_Request;

		public WWW(string url) {
			m_Request = s_Client.GetStringAsync(url);
		}

		public bool isDone { get { return m_Request.IsCompleted; } }

		public string error { get { return m_Request.IsFaulted ? m_Request.Exception.InnerException.Message : null; } }

		public string text { get { return m_Request.Result; } }

		public void Dispose() {
			m_Request.Dispose();
		}
	}

	public static class PlayerLoop {

		public static float time;
		internal static List<MonoBehaviour> s_Components = new List<MonoBehaviour>();
		// Each with the game time after which it goes on
		private static Dictionary<IEnumerator, float> s_Routines = new Dictionary<IEnumerator, float>();

		public static void Step(float deltaTime) {
			time += deltaTime;
			foreach(MonoBehaviour component in s_Components.ToArray()) {
				if(!component.m_Started) {
					component.m_Started = true;
					Call(component, "Start");
				}
				Call(component, "Update");
			}
			foreach(IEnumerator routine in s_Routines.Keys.Where(routine => s_Routines[routine] < time).ToList()) {
				s_Routines.Remove(routine);
				Resume(routine);
			}
		}

		public static void Clear() {
			s_Components.Clear();
			s_Routines.Clear();
		}

		internal static void Resume(IEnumerator routine) {
			if(routine.MoveNext()) {
				WaitForSeconds wait = routine.Current as WaitForSeconds;
				// Any yield other than WaitForSeconds waits one frame, so a yielded WWW does not
				// wait for its download as it does in Unity.
				s_Routines[routine] = time + (wait == null ? 0 : wait.m_Seconds);
			}
		}

		internal static void Call(object target, string method) {
			// Only non-public methods are found, so a public Awake, Start or Update is never
			// called, unlike in Unity.
			target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(target, null);
		}
	}
}
