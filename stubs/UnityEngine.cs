// Stand-in for the Unity engine: only the members the game scripts and the example host call. No rendering, no sound, scenes are not loaded.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;

		public static T[] FindObjectsOfType<T>() {
			return GameObject.Scene.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
		}
	}

	public class GameObject : Object {
		// Every object of the loaded scene, parents before their children.
		public static List<GameObject> Scene = new List<GameObject>();

		public GameObject parent;
		public bool activeSelf = true;
		public List<Component> components = new List<Component>();

		public GameObject(string name, GameObject parent = null) {
			this.name = name;
			this.parent = parent;
			Scene.Add(this);
		}

		public bool activeInHierarchy {
			get { return activeSelf && (parent == null || parent.activeInHierarchy); }
		}

		public void SetActive(bool value) {
			activeSelf = value;
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() {
			return components.OfType<T>().FirstOrDefault();
		}

		// This object, then its children's trees in order.
		public IEnumerable<GameObject> Tree() {
			return new[] { this }.Concat(Scene.Where(o => o.parent == this).SelectMany(o => o.Tree()));
		}

		public static GameObject Find(string name) {
			return Scene.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}

		// Calls the method of that name, public or not, on every script of this object.
		public void SendMessage(string methodName) {
			foreach (Component component in components.ToArray()) {
				MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
				method?.Invoke(component, null);
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>() {
			return GetComponentsInChildren<T>().FirstOrDefault();
		}

		public T[] GetComponentsInChildren<T>() {
			return gameObject.Tree().SelectMany(o => o.components.OfType<T>()).ToArray();
		}
	}

	public class MonoBehaviour : Component {
	}

	public class Sprite : Object {
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Component {
		public AudioClip clip;

		// There is no sound device: the clip and the volume are logged instead.
		public void Play() {
			Debug.Log("Sound " + clip.name + " at volume " + AudioListener.volume);
		}
	}

	public static class AudioListener {
		public static float volume = 1;
	}

	public class Animator : Component {
		// Per state, the methods that its clip's animation events call, in order.
		public Dictionary<string, string[]> Events = new Dictionary<string, string[]>();

		public void Play(string stateName) {
			foreach (string method in Events[stateName]) {
				gameObject.SendMessage(method);
			}
		}
	}

	// Kept as key=value lines in a plain file in the working folder, so values survive a restart.
	public static class PlayerPrefs {
		const string FileName = "prefs.txt";

		static Dictionary<string, string> Read() {
			if (!File.Exists(FileName)) {
				return new Dictionary<string, string>();
			}
			return File.ReadAllLines(FileName).Select(line => line.Split('=', 2)).ToDictionary(pair => pair[0], pair => pair[1]);
		}

		public static string GetString(string key, string defaultValue) {
			return Read().GetValueOrDefault(key, defaultValue);
		}

		public static void SetString(string key, string value) {
			Dictionary<string, string> prefs = Read();
			prefs[key] = value;
			File.WriteAllLines(FileName, prefs.Select(pair => pair.Key + "=" + pair.Value));
		}

		public static int GetInt(string key, int defaultValue) {
			return int.Parse(GetString(key, defaultValue.ToString()));
		}

		public static void SetInt(string key, int value) {
			SetString(key, value.ToString());
		}
	}

	public static class Random {
		static System.Random random = new System.Random();

		public static int Range(int min, int max) {
			return random.Next(min, max);
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public static Vector3 forward = new Vector3 { z = 1 };
	}

	public struct Quaternion {
		public float x, y, z, w;

		public static Quaternion AngleAxis(float angle, Vector3 axis) {
			double half = angle * Math.PI / 360;
			float length = (float)Math.Sqrt(axis.x * axis.x + axis.y * axis.y + axis.z * axis.z);
			float sin = (float)Math.Sin(half) / length;
			return new Quaternion { x = axis.x * sin, y = axis.y * sin, z = axis.z * sin, w = (float)Math.Cos(half) };
		}
	}

	public class RectTransform {
		public Quaternion localRotation;
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}

	public static class Screen {
		// There is no screen.
		public static void SetResolution(int width, int height, bool fullscreen) {
		}
	}

	public static class Application {
		public static string LoadedLevel;
		public static bool HasQuit;

		// Scenes are not written: the level asked for is recorded and logged.
		public static void LoadLevel(string name) {
			LoadedLevel = name;
			Debug.Log("Load level " + name);
		}

		public static void Quit() {
			HasQuit = true;
		}
	}

	public enum KeyCode {
		Escape
	}

	public static class Input {
		// The keys the host presses in this frame.
		public static KeyCode[] Pressed = new KeyCode[0];

		public static bool GetKeyDown(KeyCode key) {
			return Pressed.Contains(key);
		}
	}
}

namespace UnityEngine.UI {

	public class Text : MonoBehaviour {
		public string text;
	}

	public class Image : MonoBehaviour {
		public Sprite sprite;
		public RectTransform rectTransform = new RectTransform();
	}

	public class Button : MonoBehaviour {
		public ClickEvent onClick = new ClickEvent();

		public class ClickEvent {
			Action listeners;

			public void AddListener(Action call) {
				listeners += call;
			}

			// The host's click.
			public void Invoke() {
				listeners?.Invoke();
			}
		}
	}
}
