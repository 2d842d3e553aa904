// Stand-in for the Unity player loop: the scene of live GameObjects, the script messages (Awake,
// OnEnable, Start, FixedUpdate, Update, LateUpdate, OnGUI, OnDisable, OnDestroy...), Invoke, deferred
// Destroy, and the host's calls (Frame, Quit, Pause, Reset); not the engine.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	/// <summary>
	/// What the host (the player or a test) drives: one Frame() is one pass of the Unity loop.
	/// </summary>
	public static class Engine
	{
		private enum Message
		{
			Awake,
			Start,
			Update,
			LateUpdate,
			FixedUpdate,
			OnEnable,
			OnDisable,
			OnDestroy,
			OnGUI,
			OnApplicationQuit,
			OnApplicationPause
		}

		private sealed class PendingDestroy
		{
			public Object target;
			public float due;
		}

		private sealed class PendingInvoke
		{
			public MonoBehaviour target;
			public string method;
			public float due;
			public long order;
		}

		private const BindingFlags DeclaredInstance = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		private static readonly int messageCount = Enum.GetValues(typeof(Message)).Length;

		private static readonly List<GameObject> scene = new List<GameObject>();
		private static readonly List<PendingDestroy> pendingDestroys = new List<PendingDestroy>();
		private static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
		private static readonly Dictionary<Type, MethodInfo[]> messageCache = new Dictionary<Type, MethodInfo[]>();
		private static readonly Dictionary<Type, Dictionary<string, MethodInfo>> invokeCache = new Dictionary<Type, Dictionary<string, MethodInfo>>();
		private static double fixedAccumulator;
		private static long invokeOrder;
		private static bool inFrame;

		/// <summary>
		/// Unscaled seconds one Frame() lasts; 1/60 unless the host changes it.
		/// </summary>
		public static float FrameTime { get; set; } = 1f / 60f;

		/// <summary>
		/// Exceptions thrown by script messages and Invokes. Like Unity, the engine logs them and goes
		/// on; a test may look here, or set RethrowExceptions to have them thrown to its call.
		/// </summary>
		public static readonly List<Exception> Exceptions = new List<Exception>();

		public static bool RethrowExceptions { get; set; }

		#region scene

		internal static void Register(GameObject go)
		{
			go.inScene = true;
			scene.Add(go);
		}

		internal static GameObject[] LiveObjects()
		{
			List<GameObject> live = new List<GameObject>(scene.Count);
			foreach (GameObject go in scene)
			{
				if (!go.destroyed && go.inScene)
				{
					live.Add(go);
				}
			}
			return live.ToArray();
		}

		/// <summary>
		/// The live objects without a parent, in creation order, active or not.
		/// </summary>
		public static IEnumerable<GameObject> Roots
		{
			get
			{
				List<GameObject> roots = new List<GameObject>();
				foreach (GameObject go in LiveObjects())
				{
					if (go.transform.parent is null)
					{
						roots.Add(go);
					}
				}
				return roots;
			}
		}

		/// <summary>
		/// GameObjects (when the type allows) and components of the type, on live objects that are
		/// active in the hierarchy, in creation order.
		/// </summary>
		internal static IEnumerable<Object> FindLive(Type type)
		{
			bool objects = type.IsAssignableFrom(typeof(GameObject));
			foreach (GameObject go in LiveObjects())
			{
				if (go.destroyed || !go.activeInHierarchy)
				{
					continue;
				}
				if (objects)
				{
					yield return go;
				}
				foreach (Component c in go.components.ToArray())
				{
					if (!c.destroyed && type.IsAssignableFrom(c.GetType()))
					{
						yield return c;
					}
				}
			}
		}

		/// <summary>
		/// The object's own components first, then its children's, depth-first in child order; inactive
		/// objects (and so their children) are skipped unless includeInactive.
		/// </summary>
		internal static IEnumerable<Component> ComponentsInChildren(GameObject go, Type type, bool includeInactive)
		{
			List<Component> found = new List<Component>();
			CollectInChildren(go, type, includeInactive, found);
			return found;
		}

		private static void CollectInChildren(GameObject go, Type type, bool includeInactive, List<Component> found)
		{
			if (go.destroyed || (!includeInactive && !go.activeInHierarchy))
			{
				return;
			}
			foreach (Component c in go.components)
			{
				if (!c.destroyed && type.IsAssignableFrom(c.GetType()))
				{
					found.Add(c);
				}
			}
			foreach (Transform child in go.transform.children)
			{
				CollectInChildren(child.gameObject, type, includeInactive, found);
			}
		}

		private static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in LiveObjects())
			{
				foreach (Component c in go.components)
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (!(mb is null) && !mb.destroyed)
					{
						list.Add(mb);
					}
				}
			}
			return list;
		}

		#endregion

		#region components and activation

		/// <summary>
		/// Adds a component. When live, on an object active in the scene Awake and then OnEnable run at once; otherwise no message runs.
		/// </summary>
		internal static Component AddComponent(GameObject go, Type type, bool live)
		{
			if (type is null)
			{
				throw new ArgumentNullException("componentType");
			}
			if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type.IsInterface)
			{
				Debug.LogError("AddComponent asking for invalid type " + type.FullName);
				return null;
			}
			if (go.destroyed)
			{
				return null;
			}
			if (type == typeof(Transform))
			{
				return go.transform;
			}
			Component c;
			try
			{
				c = (Component)Activator.CreateInstance(type, true);
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException ?? e).Throw();
				throw;
			}
			c.Bind(go);
			go.components.Add(c);

			MonoBehaviour mb = c as MonoBehaviour;
			if (live && !(mb is null) && go.inScene && go.activeInHierarchy)
			{
				Activate(mb);
			}
			return c;
		}

		/// <summary>
		/// Awake once, then OnEnable if the behaviour is enabled and its object still active.
		/// </summary>
		private static void Activate(MonoBehaviour mb)
		{
			if (!mb.awoken)
			{
				mb.awoken = true;
				Send(mb, Message.Awake);
			}
			GameObject go = mb.gameObject;
			if (mb.destroyed || mb.dying || go.destroyed || !go.inScene || !go.activeInHierarchy)
			{
				return;
			}
			if (mb.enabled && !mb.running)
			{
				mb.running = true;
				Send(mb, Message.OnEnable);
			}
		}

		private static void Deactivate(MonoBehaviour mb)
		{
			if (mb.running)
			{
				mb.running = false;
				Send(mb, Message.OnDisable);
			}
		}

		/// <summary>
		/// Brings the behaviours of one object in line with its activeInHierarchy (no children).
		/// </summary>
		internal static void RefreshOne(GameObject go)
		{
			if (go.destroyed || go.destroying || !go.inScene)
			{
				return;
			}
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb is null || mb.destroyed || mb.dying)
				{
					continue;
				}
				if (go.activeInHierarchy)
				{
					Activate(mb);
				}
				else
				{
					Deactivate(mb);
				}
			}
		}

		/// <summary>
		/// After SetActive or a parent change: Awake/OnEnable or OnDisable down the subtree.
		/// </summary>
		internal static void RefreshActivation(GameObject go)
		{
			if (go.destroyed || !go.inScene)
			{
				return;
			}
			RefreshOne(go);
			foreach (Transform child in go.transform.children.ToArray())
			{
				RefreshActivation(child.gameObject);
			}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb is null || mb.destroyed || mb.dying)
			{
				return;
			}
			GameObject go = mb.gameObject;
			if (go is null || go.destroyed || !go.inScene)
			{
				return;
			}
			if (mb.enabled)
			{
				if (mb.awoken && !mb.running && go.activeInHierarchy)
				{
					mb.running = true;
					Send(mb, Message.OnEnable);
				}
			}
			else
			{
				Deactivate(mb);
			}
		}

		private static bool IsRunning(MonoBehaviour mb)
		{
			return mb.running && !mb.destroyed && !mb.dying && mb.gameObject.inScene;
		}

		private static void EnsureStarted(MonoBehaviour mb)
		{
			if (!mb.started && IsRunning(mb))
			{
				mb.started = true;
				Send(mb, Message.Start);
			}
		}

		#endregion

		#region destroy

		internal static void ScheduleDestroy(Object obj, float t)
		{
			PendingDestroy p = new PendingDestroy();
			p.target = obj;
			p.due = t > 0f ? Time.time + t : float.NegativeInfinity;
			pendingDestroys.Add(p);
		}

		private static void RunDestroys()
		{
			for (int round = 0; round < 100; round++)
			{
				List<PendingDestroy> due = new List<PendingDestroy>();
				foreach (PendingDestroy p in pendingDestroys)
				{
					if (p.due <= Time.time)
					{
						due.Add(p);
					}
				}
				if (due.Count == 0)
				{
					return;
				}
				foreach (PendingDestroy p in due)
				{
					pendingDestroys.Remove(p);
				}
				foreach (PendingDestroy p in due)
				{
					if (!p.target.destroyed)
					{
						DestroyNow(p.target);
					}
				}
			}
		}

		internal static void DestroyNow(Object obj)
		{
			GameObject go = obj as GameObject;
			if (!(go is null))
			{
				DestroyGameObject(go);
				return;
			}
			Component c = obj as Component;
			if (!(c is null))
			{
				DestroyComponent(c);
				return;
			}
			obj.destroyed = true;
		}

		private static void Subtree(GameObject go, List<GameObject> list)
		{
			list.Add(go);
			foreach (Transform child in go.transform.children)
			{
				Subtree(child.gameObject, list);
			}
		}

		/// <summary>
		/// OnDisable for the running behaviours of the object and its children, then OnDestroy for
		/// those that woke; then they are all gone.
		/// </summary>
		private static void DestroyGameObject(GameObject go)
		{
			if (go.destroyed || go.destroying)
			{
				return;
			}
			List<GameObject> subtree = new List<GameObject>();
			Subtree(go, subtree);
			foreach (GameObject g in subtree)
			{
				g.destroying = true;
				foreach (Component c in g.components)
				{
					c.dying = true;
				}
			}

			foreach (GameObject g in subtree)
			{
				if (!g.inScene)
				{
					continue;
				}
				foreach (Component c in g.components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (!(mb is null) && !mb.destroyed)
					{
						Deactivate(mb);
					}
				}
			}
			foreach (GameObject g in subtree)
			{
				if (!g.inScene)
				{
					continue;
				}
				foreach (Component c in g.components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (!(mb is null) && !mb.destroyed && mb.awoken)
					{
						Send(mb, Message.OnDestroy);
					}
				}
			}

			foreach (GameObject g in subtree)
			{
				foreach (Component c in g.components)
				{
					c.destroyed = true;
				}
				g.destroyed = true;
				g.inScene = false;
			}
			go.transform.Unlink();
			scene.RemoveAll(x => x.destroyed);
		}

		private static void DestroyComponent(Component c)
		{
			if (c is Transform)
			{
				Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
				return;
			}
			if (c.destroyed || c.dying)
			{
				return;
			}
			c.dying = true;
			MonoBehaviour mb = c as MonoBehaviour;
			GameObject go = c.gameObject;
			if (!(mb is null) && !(go is null) && go.inScene)
			{
				Deactivate(mb);
				if (mb.awoken)
				{
					Send(mb, Message.OnDestroy);
				}
			}
			c.destroyed = true;
			if (!(go is null))
			{
				go.components.Remove(c);
			}
		}

		#endregion

		#region invoke

		internal static void AddInvoke(MonoBehaviour target, string method, float delay)
		{
			PendingInvoke p = new PendingInvoke();
			p.target = target;
			p.method = method;
			p.due = Time.time + Math.Max(0f, delay);
			p.order = invokeOrder++;
			invokes.Add(p);
		}

		internal static void CancelInvokes(MonoBehaviour target, string method)
		{
			invokes.RemoveAll(p => ReferenceEquals(p.target, target) && (method is null || p.method == method));
		}

		private static void RunInvokes()
		{
			invokes.RemoveAll(p => p.target.destroyed);
			List<PendingInvoke> due = invokes.FindAll(p => p.due <= Time.time);
			due.Sort((a, b) => a.due != b.due ? a.due.CompareTo(b.due) : a.order.CompareTo(b.order));
			foreach (PendingInvoke p in due)
			{
				if (!invokes.Contains(p))
				{
					// Cancelled by an earlier call in this pass.
					continue;
				}
				invokes.Remove(p);
				if (p.target.destroyed)
				{
					continue;
				}
				MethodInfo m = InvokeTarget(p.target.GetType(), p.method);
				if (m is null)
				{
					Debug.LogError("Trying to Invoke method: " + p.target.GetType().Name + "." + p.method + " couldn't be called.");
					continue;
				}
				Call(p.target, m, null);
			}
		}

		private static MethodInfo InvokeTarget(Type type, string name)
		{
			Dictionary<string, MethodInfo> byName;
			if (!invokeCache.TryGetValue(type, out byName))
			{
				byName = new Dictionary<string, MethodInfo>();
				invokeCache[type] = byName;
			}
			MethodInfo found;
			if (!byName.TryGetValue(name, out found))
			{
				found = FindMethod(type, name, Type.EmptyTypes, typeof(Object));
				byName[name] = found;
			}
			return found;
		}

		#endregion

		#region messages

		/// <summary>
		/// The most-derived instance method of that name and parameters, of any access level, declared
		/// below the stop type.
		/// </summary>
		private static MethodInfo FindMethod(Type type, string name, Type[] parameters, Type stop)
		{
			for (Type t = type; !(t is null) && t != stop; t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(DeclaredInstance))
				{
					if (m.Name != name || m.IsGenericMethodDefinition)
					{
						continue;
					}
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length != parameters.Length)
					{
						continue;
					}
					bool match = true;
					for (int i = 0; i < ps.Length; i++)
					{
						if (ps[i].ParameterType != parameters[i])
						{
							match = false;
						}
					}
					if (match)
					{
						return m;
					}
				}
			}
			return null;
		}

		private static MethodInfo[] MessagesOf(Type type)
		{
			MethodInfo[] methods;
			if (!messageCache.TryGetValue(type, out methods))
			{
				methods = new MethodInfo[messageCount];
				for (int i = 0; i < messageCount; i++)
				{
					Message m = (Message)i;
					Type[] parameters = m == Message.OnApplicationPause ? new Type[] { typeof(bool) } : Type.EmptyTypes;
					methods[i] = FindMethod(type, m.ToString(), parameters, typeof(MonoBehaviour));
				}
				messageCache[type] = methods;
			}
			return methods;
		}

		private static void Send(MonoBehaviour mb, Message message)
		{
			MethodInfo m = MessagesOf(mb.GetType())[(int)message];
			if (!(m is null))
			{
				Call(mb, m, null);
			}
		}

		private static void Send(MonoBehaviour mb, Message message, object argument)
		{
			MethodInfo m = MessagesOf(mb.GetType())[(int)message];
			if (!(m is null))
			{
				Call(mb, m, new object[] { argument });
			}
		}

		private static void Call(MonoBehaviour mb, MethodInfo m, object[] arguments)
		{
			try
			{
				m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, arguments, null);
			}
			catch (Exception e)
			{
				Exceptions.Add(e);
				Debug.LogError(e.GetType().Name + " in " + mb.GetType().Name + "." + m.Name + " (" + mb.name + "): " + e.Message + Environment.NewLine + ScriptFrames(e.StackTrace));
				if (RethrowExceptions)
				{
					ExceptionDispatchInfo.Capture(e).Throw();
				}
			}
		}

		/// <summary>
		/// The stack trace without the reflection and engine frames that called the script.
		/// </summary>
		private static string ScriptFrames(string stackTrace)
		{
			if (stackTrace is null)
			{
				return string.Empty;
			}
			List<string> kept = new List<string>();
			foreach (string line in stackTrace.Split('\n'))
			{
				string trimmed = line.TrimStart();
				if (trimmed.StartsWith("at System.Reflection.", StringComparison.Ordinal) || trimmed.StartsWith("at UnityEngine.Engine.", StringComparison.Ordinal))
				{
					continue;
				}
				kept.Add(line.TrimEnd('\r'));
			}
			return string.Join(Environment.NewLine, kept);
		}

		private static void RunStep(Message message)
		{
			foreach (MonoBehaviour mb in Behaviours())
			{
				if (MessagesOf(mb.GetType())[(int)message] is null || !IsRunning(mb))
				{
					continue;
				}
				EnsureStarted(mb);
				if (IsRunning(mb))
				{
					Send(mb, message);
				}
			}
		}

		#endregion

		#region host

		/// <summary>
		/// One frame: advance Time; pending Starts; FixedUpdate steps (none while timeScale is 0); due
		/// Invokes; Update; LateUpdate; the OnGUI pass; deferred destroys; then one-frame input is cleared.
		/// Each step walks the objects as they are when it begins.
		/// </summary>
		public static void Frame()
		{
			if (inFrame)
			{
				throw new InvalidOperationException("Engine.Frame() called from inside a frame.");
			}
			inFrame = true;
			try
			{
				Time.unscaledDeltaTime = FrameTime;
				Time.unscaledTime += FrameTime;
				Time.deltaTime = FrameTime * Time.timeScale;
				Time.time += Time.deltaTime;
				Time.frameCount++;

				foreach (MonoBehaviour mb in Behaviours())
				{
					EnsureStarted(mb);
				}

				if (Time.timeScale > 0f && Time.fixedDeltaTime > 0f)
				{
					float frameDelta = Time.deltaTime;
					fixedAccumulator += frameDelta;
					while (fixedAccumulator + 1e-6 >= Time.fixedDeltaTime && Time.timeScale > 0f)
					{
						fixedAccumulator -= Time.fixedDeltaTime;
						Time.fixedTime += Time.fixedDeltaTime;
						Time.deltaTime = Time.fixedDeltaTime;
						RunStep(Message.FixedUpdate);
					}
					Time.deltaTime = frameDelta;
				}

				RunInvokes();
				RunStep(Message.Update);
				RunStep(Message.LateUpdate);

				GUI.BeginPass();
				try
				{
					RunStep(Message.OnGUI);
				}
				finally
				{
					GUI.EndPass();
				}

				RunDestroys();
			}
			finally
			{
				Input.EndFrame();
				inFrame = false;
			}
		}

		public static void Frames(int n)
		{
			for (int i = 0; i < n; i++)
			{
				Frame();
			}
		}

		/// <summary>
		/// OnApplicationQuit on every live behaviour that has woken.
		/// </summary>
		public static void Quit()
		{
			foreach (MonoBehaviour mb in Behaviours())
			{
				if (mb.awoken && !mb.destroyed)
				{
					Send(mb, Message.OnApplicationQuit);
				}
			}
		}

		/// <summary>
		/// OnApplicationPause(paused) on every live behaviour that has woken.
		/// </summary>
		public static void Pause(bool paused)
		{
			foreach (MonoBehaviour mb in Behaviours())
			{
				if (mb.awoken && !mb.destroyed)
				{
					Send(mb, Message.OnApplicationPause, paused);
				}
			}
		}

		/// <summary>
		/// Destroys every object at once (OnDisable/OnDestroy run), then puts Time, Input, GUI, the quit
		/// flag, Debug.isDebugBuild, the Resources cache and FrameTime back to their start, and reloads
		/// PlayerPrefs from its file.
		/// </summary>
		public static void Reset()
		{
			// OnDestroy may create objects (a singleton getter re-creating itself): a few rounds take
			// those too, and whatever is still left is marked destroyed without messages.
			for (int round = 0; round < 10; round++)
			{
				GameObject[] live = LiveObjects();
				if (live.Length == 0)
				{
					break;
				}
				foreach (GameObject go in live)
				{
					DestroyGameObject(go);
				}
			}
			foreach (GameObject go in scene)
			{
				foreach (Component c in go.components)
				{
					c.destroyed = true;
				}
				go.destroyed = true;
				go.inScene = false;
			}
			scene.Clear();
			pendingDestroys.Clear();
			invokes.Clear();
			fixedAccumulator = 0;
			FrameTime = 1f / 60f;
			Time.Reset();
			Input.Reset();
			GUI.Reset();
			Application.quitRequested = false;
			Debug.isDebugBuild = false;
			Resources.ClearCache();
			PlayerPrefs.Reload();
			Exceptions.Clear();
		}

		#endregion
	}
}
