// Stand-in for the Unity engine (not the engine itself): objects, components, the script life cycle,
// coroutines, input and scenes, as far as the game's scripts rely on them. The host (example/, tests/)
// drives it through Engine: register and load a scene, press keys, step one frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>Builders of the scenes, by name; SceneManager.LoadScene runs them again.</summary>
		public static readonly Dictionary<string, Action> Scenes = new();
		public const float FixedStep = 0.02f;

		internal static readonly List<GameObject> objects = new();
		internal static readonly List<MonoBehaviour> behaviours = new();
		internal static readonly List<Routine> routines = new();
		internal static readonly List<(MonoBehaviour who, string method, float due)> invokes = new();
		internal static readonly List<(Object what, float due)> doomed = new();
		internal static readonly Dictionary<string, float> axes = new();
		internal static readonly HashSet<object> pressed = new();
		internal static string scene, pendingScene;
		static bool loading;
		internal static long frame;
		static readonly Dictionary<(Type, string), MethodInfo> methods = new();

		/// <summary>Destroys every object at once and builds the named scene; scripts wake after the whole scene is built.</summary>
		public static void Load(string name)
		{
			foreach (var go in objects.Where(o => o.transform.parent == null).ToArray())
				Kill(go);
			routines.Clear(); invokes.Clear(); doomed.Clear();
			scene = name;
			loading = true;
			try { Scenes[name](); } finally { loading = false; }
			Refresh();
		}

		/// <summary>This frame's value of a named axis.</summary>
		public static void Axis(string name, float value) => axes[name] = value;

		/// <summary>A button name or a KeyCode that is down this frame.</summary>
		public static void Press(object buttonOrKey) => pressed.Add(buttonOrKey);

		/// <summary>One fixed step: FixedUpdate, Update, coroutines, Invoke timers, destructions, then a pending scene load.</summary>
		public static void Step()
		{
			frame++;
			Time.time = (float)(frame * (double)FixedStep);
			RunAll("FixedUpdate");
			RunAll("Update");
			foreach (var r in routines.ToArray())
				if (!r.owner.live)
					routines.Remove(r);
				else if (routines.Contains(r) && r.frame < frame && Time.time >= r.until)
					r.Resume();
			foreach (var i in invokes.Where(i => i.due <= Time.time).ToArray()) {
				invokes.Remove(i);
				if (i.who) Call(i.who, i.method);
			}
			foreach (var d in doomed.Where(d => d.due <= Time.time).ToArray()) {
				doomed.Remove(d);
				Kill(d.what);
			}
			if (pendingScene != null) {
				string next = pendingScene;
				pendingScene = null;
				Load(next);
			}
			axes.Clear();
			pressed.Clear();
		}

		static void RunAll(string message)
		{
			foreach (var b in behaviours.ToArray())
				if (b.live && !b.started) {
					b.started = true;
					Call(b, "Start");
				}
			foreach (var b in behaviours.ToArray())
				if (b.live && b.started)
					Call(b, message);
		}

		/// <summary>Awake, OnEnable and OnDisable, in creation order, wherever the active state has changed.</summary>
		internal static void Refresh()
		{
			if (!loading)
				foreach (var b in behaviours.ToArray())
					b.Refresh(false);
		}

		/// <summary>Calls a script's method by name, private or inherited too; does nothing where there is none.</summary>
		internal static void Call(MonoBehaviour target, string name, object arg = null)
		{
			var key = (target.GetType(), name);
			if (!methods.TryGetValue(key, out var m)) {
				const BindingFlags declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
				for (var type = key.Item1; m == null && type != typeof(MonoBehaviour); type = type.BaseType)
					m = type.GetMethods(declared).FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
				methods[key] = m;
			}
			m?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { arg }, null);
		}

		internal static void Kill(Object o)
		{
			if (!o)
				return;
			if (o is GameObject go) {
				foreach (var c in go.components.ToArray())
					Kill(c);
				foreach (var child in go.transform.children.ToArray())
					Kill(child.gameObject);
				go.transform.parent = null;
				go.destroyed = go.transform.destroyed = true;
				objects.Remove(go);
			} else {
				var c = (Component)o;
				if (c is MonoBehaviour b) {
					b.Refresh(true);
					behaviours.Remove(b);
				}
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
		}

		internal static T Clone<T>(T original, Transform parent, Vector3? position, Quaternion? rotation) where T : Object
		{
			var map = new Dictionary<Object, Object>();
			var source = original as GameObject ?? ((Component)(Object)original).gameObject;
			var copy = Copy(source, map);
			foreach (var (from, to) in map)
				if (from is Component && from is not Transform)
					for (var type = from.GetType(); type != typeof(Component); type = type.BaseType)
						foreach (var f in type.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)) {
							object value = f.GetValue(from);
							f.SetValue(to, value is Object r && map.TryGetValue(r, out var inside) ? inside : value);
						}
			copy.name = source.name + "(Clone)";
			copy.transform.parent = parent;
			if (position != null) {
				copy.transform.position = position.Value;
				copy.transform.rotation = rotation.Value;
			}
			Refresh();
			return (T)map[original];
		}

		static GameObject Copy(GameObject source, Dictionary<Object, Object> map)
		{
			var go = new GameObject(source.name) { tag = source.tag, active = source.active };
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			foreach (var c in source.components)
				map[c] = go.Add(c.GetType());
			foreach (var child in source.transform.children)
				Copy(child.gameObject, map).transform.parent = go.transform;
			return go;
		}
	}

	/// <summary>A running coroutine; it waits for a time, or for the next frame.</summary>
	internal class Routine
	{
		internal MonoBehaviour owner;
		internal IEnumerator steps;
		internal long frame;
		internal float until;

		internal void Resume()
		{
			if (!steps.MoveNext()) {
				Engine.routines.Remove(this);
				return;
			}
			until = steps.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
			frame = Engine.frame;
		}
	}

	public class Object
	{
		internal bool destroyed;

		public static implicit operator bool(Object o) => o is not null && !o.destroyed;
		public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => o is Object other ? this == other : o is null && !this;
		public override int GetHashCode() => base.GetHashCode();

		public static void Destroy(Object o, float seconds = 0)
		{
			if (o)
				Engine.doomed.Add((o, Time.time + seconds));
		}

		public static T Instantiate<T>(T original) where T : Object => Engine.Clone(original, null, null, null);
		public static T Instantiate<T>(T original, Transform parent) where T : Object => Engine.Clone(original, parent, null, null);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
			Engine.Clone(original, null, position, rotation);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object =>
			Engine.Clone(original, parent, position, rotation);

		/// <summary>Active components of the type, in creation order.</summary>
		public static T[] FindObjectsOfType<T>() where T : Object =>
			Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
	}

	public sealed class GameObject : Object
	{
		public string name;
		public string tag = "Untagged";
		internal bool active = true;
		internal readonly List<Component> components = new();
		public Transform transform { get; }

		public GameObject(string name = "GameObject")
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			Engine.objects.Add(this);
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			active = value;
			Engine.Refresh();
		}

		public bool CompareTag(string other) => tag == other;

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component
		{
			var c = (T)Add(typeof(T));
			Engine.Refresh();
			return c;
		}

		internal Component Add(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour b)
				Engine.behaviours.Add(b);
			return c;
		}

		/// <summary>Calls the method on every script of this object that has it.</summary>
		public void SendMessage(string method, object arg = null)
		{
			foreach (var b in components.OfType<MonoBehaviour>().ToArray())
				Engine.Call(b, method, arg);
		}

		public static GameObject FindGameObjectWithTag(string tag) =>
			Engine.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	/// <summary>Parents are neither rotated nor scaled here: position is the parent's position plus localPosition.</summary>
	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		internal readonly List<Transform> children = new();
		Transform _parent;

		/// <summary>Setting it keeps localPosition.</summary>
		public Transform parent
		{
			get => _parent;
			set {
				_parent?.children.Remove(this);
				_parent = value;
				value?.children.Add(this);
			}
		}

		public Vector3 position
		{
			get => _parent == null ? localPosition : _parent.position + localPosition;
			set => localPosition = _parent == null ? value : value - _parent.position;
		}

		public Quaternion rotation { get => localRotation; set => localRotation = value; }

		public Transform GetChild(int index) => children[index];

		/// <summary>About the world's axes, the one space the scripts use.</summary>
		public void Rotate(Vector3 eulers, Space relativeTo) => localRotation = Quaternion.Euler(eulers) * localRotation;
	}

	public enum Space { World }

	public class MonoBehaviour : Component
	{
		internal bool awoken, live, started;

		/// <summary>Runs the coroutine to its first yield now; the rest runs in later frames while this object is active.</summary>
		public void StartCoroutine(IEnumerator routine)
		{
			var r = new Routine { owner = this, steps = routine };
			Engine.routines.Add(r);
			r.Resume();
		}

		/// <summary>Calls the named method of this script after the delay.</summary>
		public void Invoke(string method, float delay) => Engine.invokes.Add((this, method, Time.time + delay));

		internal void Refresh(bool dying)
		{
			bool on = !dying && gameObject.activeInHierarchy;
			if (on && !awoken) {
				awoken = true;
				Engine.Call(this, "Awake");
				on = this && gameObject.activeInHierarchy;
			}
			if (on == live)
				return;
			live = on;
			if (!on)
				Engine.routines.RemoveAll(r => r.owner == this);
			Engine.Call(this, on ? "OnEnable" : "OnDisable");
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime => Engine.FixedStep;
	}

	public enum KeyCode
	{
		W, A, S, D, Space, UpArrow, LeftArrow, DownArrow, RightArrow, RightControl, F3, F4, Joystick1Button0, Joystick2Button0
	}

	/// <summary>Answers what the host set for this frame only.</summary>
	public static class Input
	{
		public static float GetAxis(string name) => Engine.axes.GetValueOrDefault(name);
		public static bool GetButtonDown(string name) => Engine.pressed.Contains(name);
		public static bool GetKeyDown(KeyCode key) => Engine.pressed.Contains(key);
	}

	public class Camera : Component
	{
		public Color backgroundColor;

		/// <summary>The first active camera tagged MainCamera.</summary>
		public static Camera main =>
			Engine.objects.Where(g => g.tag == "MainCamera" && g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c);
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogWarning(object message) => Console.WriteLine(message);
	}

	public class TooltipAttribute : Attribute
	{
		public TooltipAttribute(string tooltip) { }
	}

	public class ExecuteInEditMode : Attribute { }
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
	}

	public static class SceneManager
	{
		/// <summary>The scene is built again at the end of this frame.</summary>
		public static void LoadScene(string name) => Engine.pendingScene = name;
		public static Scene GetActiveScene() => new() { name = Engine.scene };
	}
}
