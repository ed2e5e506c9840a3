// The one API of the Unity engine stand-in that Unity lacks: the build list, the frame loop, scene loads,
// quitting, the back key, and looking at the running objects (for the host and the tests).
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine.StandIn
{
    public static class Player
    {
        internal sealed class SceneEntry
        {
            public int index;
            public string name;
            public Type[] roots;
            public Type[] held = new Type[0];
        }


        static readonly List<SceneEntry> buildList = new List<SceneEntry>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
        internal static bool loading;
        internal static Scene activeScene = new Scene { name = "", buildIndex = -1 };
        static SceneEntry pendingLoad;
        static AsyncOperation pendingOperation;
        static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        static HashSet<KeyCode> down = new HashSet<KeyCode>();

        /// <summary>Raised once a frame after Update and coroutines, before LateUpdate.</summary>
        public static event Action FrameUpdate;

        /// <summary>Raised when a scene's objects are made and filled, before Awake: what a scene file
        /// would add to them can be added here.</summary>
        public static event Action<Scene> SceneBuilt;

        internal static void RaiseSceneBuilt()
        {
            if (SceneBuilt != null) SceneBuilt(activeScene);
        }

        /// <summary>True once Quit has run (also through Application.Quit).</summary>
        public static bool HasQuit { get; private set; }

        /// <summary>Adds (or replaces) a scene of the build list: its index, name and root behaviour types.</summary>
        public static void AddScene(int index, string name, params Type[] rootTypes)
        {
            buildList.RemoveAll(e => e.index == index);
            buildList.Add(new SceneEntry { index = index, name = name, roots = rootTypes });
        }

        /// <summary>A scene whose first root object holds the rest, as a scene file's one top object with
        /// the game under it: the held types and every object made on need go under the first root.</summary>
        public static void AddScene(int index, string name, Type[] rootTypes, Type[] heldTypes)
        {
            AddScene(index, name, rootTypes);
            Entry(index).held = heldTypes;
        }

        /// <summary>Loads the scene of the build list at once (the host's first load).</summary>
        public static void LoadScene(int index)
        {
            SceneEntry entry = Entry(index);
            if (entry != null) SceneLoader.Load(entry);
        }

        internal static SceneEntry Entry(int index)
        {
            SceneEntry entry = buildList.Find(e => e.index == index);
            if (entry == null) Debug.LogError("Scene with build index: " + index + " couldn't be loaded because it has not been added to the build settings");
            return entry;
        }

        internal static SceneEntry Entry(string name)
        {
            SceneEntry entry = buildList.Find(e => e.name == name);
            if (entry == null) Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
            return entry;
        }

        /// <summary>The load happens at the end of the frame; the returned operation is done then.</summary>
        internal static AsyncOperation RequestLoad(SceneEntry entry)
        {
            if (entry == null) return null;
            pendingLoad = entry;
            pendingOperation = new AsyncOperation();
            return pendingOperation;
        }

        /// <summary>One frame: Start for new behaviours, Update, coroutines, FrameUpdate, LateUpdate,
        /// end-of-frame coroutines, due Destroy calls, then a requested scene load.</summary>
        public static void Frame()
        {
            if (HasQuit) return;
            Time.Advance();
            down = pressed;
            pressed = new HashSet<KeyCode>();

            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (!mb.started && mb.awoken && !mb.destroyed && mb.isActiveAndEnabled)
                {
                    mb.started = true;
                    Lifecycle.Send(mb, "Start");
                }
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (mb.started && !mb.destroyed && mb.isActiveAndEnabled) Lifecycle.Send(mb, "Update");

            Coroutines.Step(false);
            if (FrameUpdate != null)
            {
                try { FrameUpdate(); }
                catch (Exception e) { Debug.LogException(e); }
            }

            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (mb.started && !mb.destroyed && mb.isActiveAndEnabled) Lifecycle.Send(mb, "LateUpdate");
            Coroutines.Step(true);

            List<KeyValuePair<Object, float>> due = pendingDestroy.FindAll(p => Time.time >= p.Value);
            pendingDestroy.RemoveAll(p => Time.time >= p.Value);
            foreach (KeyValuePair<Object, float> p in due) Lifecycle.DestroyNow(p.Key);

            if (pendingLoad != null && !HasQuit)
            {
                SceneEntry entry = pendingLoad;
                AsyncOperation operation = pendingOperation;
                pendingLoad = null;
                pendingOperation = null;
                SceneLoader.Load(entry);
                operation.done = true;
            }
        }


        /// <summary>OnApplicationQuit on every behaviour of an active object, then every object goes as in an
        /// unload (OnDisable, OnDestroy). Frame does nothing afterwards.</summary>
        public static void Quit()
        {
            if (HasQuit) return;
            HasQuit = true;
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (!mb.destroyed && mb.gameObject.activeInHierarchy) Lifecycle.Send(mb, "OnApplicationQuit");
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && (object)go.transform.m_parent == null) Lifecycle.DestroyNow(go);
            pendingDestroy.Clear();
            pendingLoad = null;
        }

        /// <summary>The app goes to the background (true) or comes back (false): OnApplicationPause(paused)
        /// and OnApplicationFocus(!paused) on every behaviour of an active object.</summary>
        public static void Pause(bool paused)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (!mb.destroyed && mb.gameObject.activeInHierarchy) Lifecycle.Send(mb, "OnApplicationPause", paused);
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (!mb.destroyed && mb.gameObject.activeInHierarchy) Lifecycle.Send(mb, "OnApplicationFocus", !paused);
        }

        /// <summary>The key reads as pressed (Input.GetKeyDown) during the next frame only.</summary>
        public static void PressKey(KeyCode key) { pressed.Add(key); }

        public static bool IsKeyDown(KeyCode key) { return down.Contains(key); }

        /// <summary>The running object of that type (an active one first, else an inactive one), or null.</summary>
        public static Component FindObject(Type type)
        {
            Component inactive = null;
            foreach (GameObject go in objects)
                foreach (Component c in go.components)
                {
                    if (!type.IsInstanceOfType(c)) continue;
                    if (go.activeInHierarchy) return c;
                    if ((object)inactive == null) inactive = c;
                }
            return inactive;
        }

        /// <summary>Every live GameObject, active or not, in creation order.</summary>
        public static GameObject[] AllObjects() { return objects.ToArray(); }

        /// <summary>Drops every object (without messages), pending work, the sceneLoaded subscribers and the
        /// clock, so a test starts fresh. The build list and FrameUpdate subscribers stay.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            pendingDestroy.Clear();
            pendingLoad = null;
            pendingOperation = null;
            pressed.Clear();
            down.Clear();
            loading = false;
            HasQuit = false;
            activeScene = new Scene { name = "", buildIndex = -1 };
            SceneManager.ClearSceneLoaded();
            Time.Reset();
        }
    }
}
