// Stand-in for the Unity player loop: life cycle messages, coroutines, deferred Destroy, scene
// activation and Instantiate's copy of a hierarchy. Host is what the Unity editor or player would
// do for the game: register scenes and prefabs, run frames, press the mouse.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Host
	{
		/// <summary>Game time of one frame.</summary>
		public static float frameTime = 0.02f;
		public static List<string> openedURLs = new List<string>();

		public static void RegisterScene(string name, Action build) { SceneManager.builders[name] = build; }

		/// <summary>Builds a prefab as its asset file would hold it; it gets no life cycle of its own.</summary>
		public static GameObject Asset(Func<GameObject> build)
		{
			bool was = Engine.buildingAsset;
			Engine.buildingAsset = true;
			try { return build(); } finally { Engine.buildingAsset = was; }
		}

		public static void RegisterPrefab(string path, Func<GameObject> build) { Resources.prefabs[path] = Asset(build); }

		/// <summary>Builds objects as a scene file holds them: life cycle waits until the build is done.</summary>
		public static void Build(Action build)
		{
			Engine.building++;
			try { build(); }
			finally
			{
				Engine.building--;
				if (Engine.building == 0) foreach (GameObject go in Engine.objects.ToArray()) if (go.transform.parent == null) Engine.Refresh(go);
			}
		}

		public static void Frame()
		{
			Engine.time += frameTime;
			Time.frameCount++;
			// Both deltas get the same fixed step, so no time scale applies. In Unity, deltaTime
			// follows Time.timeScale and frames vary in length.
			Time.deltaTime = Time.unscaledDeltaTime = frameTime;
			SceneManager.Advance();
			for (bool any = true; any;)
			{
				any = false;
				foreach (MonoBehaviour mb in Engine.Behaviours())
					if (mb.onEnabled && !mb.started && mb.owner.activeInHierarchy) { mb.started = true; any = true; Engine.Invoke(mb, "Start"); }
			}
			foreach (MonoBehaviour mb in Engine.Behaviours())
				if (mb.onEnabled && mb.started && !mb.destroyed) Engine.Invoke(mb, "Update");
			Engine.RunCoroutines(false);
			Engine.RunCoroutines(true);
			Engine.ApplyDestroys();
		}

		public static void Frames(int count) { for (int i = 0; i < count; i++) Frame(); }
		public static void Seconds(float seconds) { Frames((int)Math.Ceiling(seconds / frameTime)); }

		/// <summary>Runs frames until the condition holds; false if it did not within maxFrames.</summary>
		public static bool RunUntil(Func<bool> condition, int maxFrames = 3000)
		{
			for (int i = 0; i < maxFrames; i++) { if (condition()) return true; Frame(); }
			return condition();
		}

		public static void Mouse(bool held, Vector3 position)
		{
			if (held && !Input.held) Input.pressFrame = Time.frameCount + 1;
			Input.held = held;
			Input.mousePosition = position;
		}

		/// <summary>Ends every object, coroutine and pending load: a fresh start of the player.</summary>
		public static void Reset()
		{
			foreach (GameObject go in Engine.objects.ToArray()) Engine.DestroyNow(go);
			Engine.objects.Clear();
			Engine.coroutines.Clear();
			Engine.destroyQueue.Clear();
			SceneManager.Reset();
			Engine.time = 0;
			Time.frameCount = 0;
			Input.held = false;
			openedURLs.Clear();
		}
	}

	internal static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<Object> destroyQueue = new List<Object>();
		internal static int building;
		internal static bool buildingAsset;
		internal static double time;
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		internal static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray())
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour mb) list.Add(mb);
			return list;
		}

		internal static void Walk(GameObject go, Action<GameObject> action)
		{
			action(go);
			foreach (Transform child in go.transform.children.ToArray()) Walk(child.gameObject, action);
		}

		internal static bool Invoke(MonoBehaviour mb, string method)
		{
			Type type = mb.GetType();
			if (!methods.TryGetValue((type, method), out MethodInfo m))
			{
				for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				methods[(type, method)] = m;
			}
			if (m == null) return false;
			// An exception thrown by a message propagates and ends the rest of the frame, whereas
			// Unity logs it and goes on. A Start that returns IEnumerator is invoked but its
			// result is dropped, not run as a coroutine as Unity does.
			try { m.Invoke(mb, null); }
			catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
			return true;
		}

		/// <summary>Sends Awake, OnEnable and OnDisable where an object's active or enabled state changed.</summary>
		internal static void Refresh(GameObject root)
		{
			if (building > 0 || root.asset) return;
			Walk(root, go =>
			{
				foreach (Component c in go.components.ToArray())
				{
					if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
					if (go.activeInHierarchy && !mb.awoken) { mb.awoken = true; Invoke(mb, "Awake"); }
					bool on = go.activeInHierarchy && mb.enabled && !mb.destroyed;
					if (on && !mb.onEnabled) { mb.onEnabled = true; Invoke(mb, "OnEnable"); }
					else if (!on && mb.onEnabled) { mb.onEnabled = false; Invoke(mb, "OnDisable"); }
					if (!go.activeInHierarchy) mb.StopAllCoroutines();
				}
			});
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine { owner = owner };
			if (!owner.owner.activeInHierarchy)
			{
				Debug.Log("Coroutine couldn't be started because " + owner.name + " is inactive");
				co.done = true;
				return co;
			}
			co.stack.Push(routine);
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		static void Advance(Coroutine co)
		{
			while (!co.done)
			{
				IEnumerator top = co.stack.Peek();
				if (!top.MoveNext())
				{
					co.stack.Pop();
					if (co.stack.Count == 0) co.done = true;
					continue;
				}
				if (co.done) return;
				if (top.Current is IEnumerator nested) { co.stack.Push(nested); continue; }
				co.wait = top.Current;
				co.since = time;
				co.frame = Time.frameCount;
				return;
			}
		}

		static bool Ready(Coroutine co, bool endOfFrame)
		{
			if (co.wait is WaitForEndOfFrame) return endOfFrame;
			if (endOfFrame) return false;
			if (co.wait is WaitForSeconds w) return time + 1e-6 >= co.since + w.seconds;
			if (co.wait is Coroutine other) return other.done;
			if (co.wait is AsyncOperation op) return op.isDone;
			return Time.frameCount > co.frame;
		}

		internal static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in coroutines.ToArray())
				if (!co.done && !co.owner.destroyed && Ready(co, endOfFrame)) Advance(co);
			coroutines.RemoveAll(co => co.done || co.owner.destroyed);
		}

		internal static void ApplyDestroys()
		{
			while (destroyQueue.Count > 0)
			{
				Object[] queue = destroyQueue.ToArray();
				destroyQueue.Clear();
				foreach (Object o in queue)
				{
					if (o is GameObject go) DestroyNow(go);
					else if (o is Component c && !c.destroyed)
					{
						// A component destroyed on its own gets OnDisable but no OnDestroy here.
						// Unity sends OnDestroy to an awoken MonoBehaviour when it is destroyed.
						if (c is MonoBehaviour mb && mb.onEnabled) { mb.onEnabled = false; Invoke(mb, "OnDisable"); }
						c.destroyed = true;
						c.owner.components.Remove(c);
					}
				}
			}
		}

		internal static void DestroyNow(GameObject root)
		{
			if (root.destroyed) return;
			Walk(root, go =>
			{
				foreach (Component c in go.components.ToArray())
				{
					if (c is MonoBehaviour mb)
					{
						if (mb.onEnabled) { mb.onEnabled = false; Invoke(mb, "OnDisable"); }
						if (mb.awoken) Invoke(mb, "OnDestroy");
					}
					c.destroyed = true;
				}
			});
			Walk(root, go => { go.destroyed = true; objects.Remove(go); });
			if (root.transform.parentTransform != null) root.transform.parentTransform.children.Remove(root.transform);
		}

		// ---- Instantiate: copy the hierarchy, then point references into it at the copies ----

		internal static Object Clone(Object original)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<Component> sources = new List<Component>();
			bool wasAsset = buildingAsset;
			buildingAsset = false;
			building++;
			GameObject copy;
			try
			{
				copy = CopyObject(source, map, sources);
				foreach (Component c in sources) CopyFields(c, map[c], map);
				foreach (Component c in sources) ((Component)map[c]).Created();
				copy.name = source.name + "(Clone)";
				copy.transform.localPosition = source.transform.position;
			}
			finally { building--; buildingAsset = wasAsset; }
			Refresh(copy);
			return map[original];
		}

		static GameObject CopyObject(GameObject source, Dictionary<Object, Object> map, List<Component> sources)
		{
			GameObject copy = new GameObject(source.name);
			copy.active = source.active;
			map[source] = copy;
			foreach (Component c in source.components)
			{
				Component cc = c is Transform ? copy.transform : (Component)Activator.CreateInstance(c.GetType());
				if (!(c is Transform)) { cc.owner = copy; copy.components.Add(cc); }
				map[c] = cc;
				sources.Add(c);
			}
			foreach (Transform child in source.transform.children)
			{
				GameObject childCopy = CopyObject(child.gameObject, map, sources);
				childCopy.transform.parentTransform = copy.transform;
				copy.transform.children.Add(childCopy.transform);
			}
			return copy;
		}

		static void CopyFields(object from, object to, Dictionary<Object, Object> map)
		{
			bool engineType = from.GetType().Assembly == typeof(Object).Assembly;
			for (Type t = from.GetType(); t != null && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Only public fields of game scripts are copied. A private field marked
					// SerializeField keeps its constructed value in the copy, while Unity copies
					// it.
					bool serialized = f.IsPublic || t.Assembly == typeof(Object).Assembly;
					if (f.IsDefined(typeof(NonSerializedAttribute), false) || !serialized || f.IsInitOnly && !engineType) continue;
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			switch (value)
			{
				case null: return null;
				case Object o: return map.TryGetValue(o, out Object mapped) ? mapped : o;
				case string s: return s;
				case Array a:
					Array copy = (Array)a.Clone();
					for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
					return copy;
				case IList list when value.GetType().IsGenericType:
					IList newList = (IList)Activator.CreateInstance(value.GetType());
					foreach (object item in list) newList.Add(Remap(item, map));
					return newList;
			}
			Type type = value.GetType();
			if (type.IsClass && type.IsDefined(typeof(SerializableAttribute), false) && !type.FullName.StartsWith("System."))
			{
				object copy = Activator.CreateInstance(type);
				CopyFields(value, copy, map);
				return copy;
			}
			// Any other value, such as a dictionary or an instance of a class without
			// Serializable, is shared by reference with the original. Unity does not serialize
			// these, so its copy keeps the value the new instance was constructed with.
			return value;
		}
	}
}
