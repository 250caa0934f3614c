// Part of the engine stand-in with no Unity counterpart: UnityEngine.Host, the surface through which the
// player and the tests drive the engine: scene builders, frame steps, quit and reset. (Other areas add
// their parts: input in Input/HostInput.cs, clicks in UI/.) This file holds the public API and the
// frame loop; HostWorld.cs the object registry and lifecycle; HostCoroutines.cs coroutines and Invoke.
//
// A frame (Step): Time advances; pending Starts; FixedUpdate for each fixed step due (then
// WaitForFixedUpdate coroutines); OnMouseOver to the object under the pointer; Update; due Invokes; coroutines; LateUpdate; EngineUpdate of engine
// components; OnGUI; end of frame: WaitForEndOfFrame coroutines, queued destroys, scene loading.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static partial class Host
    {
        internal const double kTimeEpsilon = 1e-6;
        const float kDefaultDeltaTime = 1f / 60f;

        static readonly Dictionary<string, Action> s_Builders = new Dictionary<string, Action>();
        static string s_PendingLoad;
        static AsyncOperation s_PendingOp;
        static string s_PendingOpScene;
        static int s_SceneHandles = 1;

        internal static Scene s_ActiveScene = new Scene("", 1);
        internal static readonly Scene s_DontDestroyScene = new Scene("DontDestroyOnLoad", -1);

        // The time one frame step advances (1/60 s by default).
        public static float DeltaTime { get; set; } = kDefaultDeltaTime;

        // True once Application.Quit (or Host.Quit) was called.
        public static bool QuitRequested { get; private set; }

        // Registers the builder that creates a scene's objects when the scene of that name is loaded.
        public static void RegisterScene(string name, Action build)
        {
            s_Builders[name] = build;
        }

        // Requests a scene load, carried out at the end of the next frame step (as SceneManager.LoadScene).
        public static void LoadScene(string name) { SceneManager.LoadScene(name); }

        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++)
                Frame();
        }

        // Sends OnApplicationQuit to the scripts and marks the quit; the player ends its loop on it.
        public static void Quit()
        {
            if (QuitRequested)
                return;
            QuitRequested = true;
            foreach (var c in s_Components.ToArray())
                if (c is MonoBehaviour mb && !mb.m_Destroyed)
                    Messages.Send(mb, "OnApplicationQuit");
        }

        // Calls a method by name on every script of the GameObject, active or not, as a persistent
        // UnityEvent call (a button's onClick set in the inspector) would; false when none has it.
        public static bool Send(GameObject target, string method, object arg = null)
        {
            return Messages.SendToAll(target, method, arg);
        }

        // Adds a listener as if wired in the inspector (counted by GetPersistentEventCount, kept by Instantiate).
        public static void AddPersistentListener(UnityEvent e, UnityAction call) { e.m_Persistent.Add(call); }
        public static void AddPersistentListener<T0>(UnityEvent<T0> e, UnityAction<T0> call) { e.m_Persistent.Add(call); }
        public static void AddPersistentListener<T0, T1>(UnityEvent<T0, T1> e, UnityAction<T0, T1> call) { e.m_Persistent.Add(call); }

        // Destroys every object without messages and clears scenes, time, PlayerPrefs and pending work.
        public static void Reset()
        {
            foreach (var go in s_Objects)
                MarkDestroyed(go);
            s_Objects.Clear();
            s_Components.Clear();
            s_Coroutines.Clear();
            s_Invokes.Clear();
            s_Destroys.Clear();
            s_Builders.Clear();
            s_PendingLoad = null;
            s_PendingOp = null;
            s_PendingOpScene = null;
            s_DeferDepth = 0;
            s_AssetDepth = 0;
            s_ActiveScene = new Scene("", ++s_SceneHandles);
            QuitRequested = false;
            DeltaTime = kDefaultDeltaTime;
            Time.Reset();
            PlayerPrefs.DeleteAll();
            Resources.Reset();
            SceneManager.Reset();
            ResetInput();
            ResetUI();
            ResetMedia();
            ResetPhysics();
        }

        // Optional reset hooks for the other areas' parts of Host.
        static partial void ResetInput();
        static partial void ResetUI();
        static partial void ResetMedia();
        static partial void ResetPhysics();
        static partial void RunPointer();

        // The active scene and the hierarchy of loaded objects, one line each: name, [inactive] when not
        // active itself, and its components (Transform left out; "(off)" marks a disabled Behaviour; a
        // Text shows its text).
        public static string Describe()
        {
            var sb = new StringBuilder();
            sb.Append("Scene: ").Append(s_ActiveScene.name).Append('\n');
            foreach (var root in s_ActiveScene.GetRootGameObjects())
                Describe(sb, root, 1);
            var kept = s_DontDestroyScene.GetRootGameObjects();
            if (kept.Length > 0)
            {
                sb.Append("DontDestroyOnLoad:\n");
                foreach (var root in kept)
                    Describe(sb, root, 1);
            }
            return sb.ToString();
        }

        static void Describe(StringBuilder sb, GameObject go, int depth)
        {
            sb.Append(' ', depth * 2).Append(go.name);
            if (!go.activeSelf)
                sb.Append(" [inactive]");
            var names = new List<string>();
            foreach (var c in go.m_Components)
                if (!(c.GetType() == typeof(Transform)))
                    names.Add(c.GetType().Name + (c is Behaviour b && !b.m_Enabled ? "(off)" : "")
                        + (c is UI.Text t && !string.IsNullOrEmpty(t.text) ? " \"" + t.text.Replace("\n", " ") + "\"" : ""));
            if (names.Count > 0)
                sb.Append(" (").Append(string.Join(", ", names)).Append(')');
            sb.Append('\n');
            foreach (var child in go.m_Transform.m_Children)
                Describe(sb, child.m_GameObject, depth + 1);
        }

        static void Frame()
        {
            Time.BeginFrame(DeltaTime);
            RunStarts();
            RunFixedSteps();
            RunPointer();
            RunMessage("Update");
            RunInvokes();
            RunCoroutines(false);
            RunMessage("LateUpdate");
            RunEngineUpdates();
            RunMessage("OnGUI");
            RunCoroutines(true);
            RunDestroys();
            RunSceneLoads();
            s_Objects.RemoveAll(go => go.m_Destroyed);
            s_Components.RemoveAll(c => c.m_Destroyed);
        }

        static void RunStarts()
        {
            foreach (var c in s_Components.ToArray())
                if (c is MonoBehaviour mb && !mb.m_Started && mb.m_Awoken && mb.m_Enabled && !mb.m_Destroyed && mb.m_GameObject.activeInHierarchy)
                {
                    mb.m_Started = true;
                    Messages.Send(mb, "Start");
                }
        }

        static void RunFixedSteps()
        {
            while (Time.s_FixedTime + Time.fixedDeltaTime <= Time.s_Time + kTimeEpsilon)
            {
                Time.s_FixedTime += Time.fixedDeltaTime;
                Time.s_InFixedStep = true;
                try
                {
                    RunMessage("FixedUpdate");
                    RunFixedCoroutines();
                }
                finally
                {
                    Time.s_InFixedStep = false;
                }
            }
        }

        // Sends a frame message to the started, enabled scripts of active GameObjects.
        static void RunMessage(string message)
        {
            foreach (var c in s_Components.ToArray())
                if (c is MonoBehaviour mb && mb.m_Started && mb.m_Enabled && !mb.m_Destroyed && mb.m_GameObject.activeInHierarchy)
                    Messages.Send(mb, message);
        }

        static readonly Dictionary<Type, bool> s_HasEngineUpdate = new Dictionary<Type, bool>();

        static void RunEngineUpdates()
        {
            foreach (var c in s_Components.ToArray())
            {
                var type = c.GetType();
                if (!s_HasEngineUpdate.TryGetValue(type, out var has))
                {
                    var m = type.GetMethod("EngineUpdate", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                    s_HasEngineUpdate[type] = has = m != null && m.DeclaringType != typeof(Component);
                }
                if (!has || c.m_Destroyed || !c.m_GameObject.activeInHierarchy || (c is Behaviour b && !b.m_Enabled))
                    continue;
                try
                {
                    c.EngineUpdate();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        // ---- scenes ----

        internal static bool HasScene(string name) { return name != null && s_Builders.ContainsKey(name); }

        internal static void LogMissingScene(string name)
        {
            Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
        }

        internal static void RequestLoad(string name, AsyncOperation op)
        {
            if (op == null)
                s_PendingLoad = name;
            else
            {
                s_PendingOp = op;
                s_PendingOpScene = name;
            }
        }

        static void RunSceneLoads()
        {
            if (s_PendingLoad != null)
            {
                string name = s_PendingLoad;
                s_PendingLoad = null;
                DoLoad(name);
                return;
            }
            var op = s_PendingOp;
            if (op == null)
                return;
            op.progress = Math.Min(0.9f, op.progress + 0.3f);
            if (op.progress >= 0.9f && op.allowSceneActivation)
            {
                s_PendingOp = null;
                DoLoad(s_PendingOpScene);
                op.Complete();
            }
        }

        // Destroys the scene's roots (all but DontDestroyOnLoad ones), makes the named scene active, runs
        // its builder, then Awake/OnEnable for what it made, then sceneLoaded.
        static void DoLoad(string name)
        {
            if (!s_Builders.TryGetValue(name, out var build))
            {
                LogMissingScene(name);
                return;
            }
            foreach (var root in s_ActiveScene.GetRootGameObjects())
                DestroyNow(root);
            s_ActiveScene = new Scene(name, ++s_SceneHandles);
            s_DeferDepth++;
            try
            {
                build?.Invoke();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            finally
            {
                s_DeferDepth--;
            }
            ActivatePending();
            SceneManager.RaiseSceneLoaded(s_ActiveScene);
        }
    }
}
