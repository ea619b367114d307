// Stand-in for the Unity engine's player loop (not Unity's code): loads a scene through the
// builder that the start hands it, then runs frames as Unity does: Start before a script's first
// Update, Update in creation order, then the coroutines, then a level load asked for in the frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        // Names of the sounds played since the host last cleared the list.
        public static readonly List<string> sounds = new List<string>();
        public static Action<int> sceneBuilder;
        public static float frameTime = 1f / 30f;
        public static bool quit;
        internal static bool loading;
        internal static int frameCount;
        internal static int pendingLevel = -1;

        public static void Reset(string prefsFile)
        {
            objects.Clear();
            components.Clear();
            coroutines.Clear();
            sounds.Clear();
            quit = false;
            pendingLevel = -1;
            Time.timeScale = 1f;
            Input.down.Clear();
            Input.up.Clear();
            Application.internetReachability = NetworkReachability.NotReachable;
            PlayerPrefs.Open(prefsFile);
        }

        // Destroys the scene's objects but those kept by DontDestroyOnLoad, then builds the level.
        public static void LoadLevel(int level)
        {
            foreach (GameObject go in objects.ToArray())
            {
                Transform root = go.transform;
                while (root.parent != null) root = root.parent;
                if (root.gameObject.keepOnLoad) continue;
                go.destroyed = true;
                foreach (Component c in go.components)
                {
                    c.destroyed = true;
                    c.Refresh();
                }
            }
            objects.RemoveAll(go => go.destroyed);
            components.RemoveAll(c => c.destroyed);
            coroutines.RemoveAll(co => co.owner.destroyed);
            loading = true;
            try
            {
                sceneBuilder(level);
            }
            finally
            {
                loading = false;
            }
            foreach (Component c in components.ToArray()) c.Refresh();
        }

        public static void Frame()
        {
            frameCount++;
            Time.unscaledDeltaTime = frameTime;
            Time.deltaTime = frameTime * Time.timeScale;
            Component[] now = components.ToArray();
            foreach (Component c in now)
            {
                if (c is MonoBehaviour && c.isLive && !c.started)
                {
                    c.started = true;
                    c.Call("Start");
                }
            }
            foreach (Component c in now)
            {
                if (c.isLive && c.started) c.Call("Update");
            }
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.frame < frameCount && coroutines.Contains(co) && !co.Tick()) coroutines.Remove(co);
            }
            if (pendingLevel >= 0)
            {
                int level = pendingLevel;
                pendingLevel = -1;
                LoadLevel(level);
            }
        }

        public static void Run(float seconds)
        {
            for (float t = 0f; t < seconds - 0.0001f && !quit; t += frameTime) Frame();
        }

        // Sends a message such as OnApplicationPause to every active script.
        public static void Send(string method, object arg)
        {
            foreach (Component c in components.ToArray())
            {
                if (c is MonoBehaviour && c.isLive) c.Call(method, arg);
            }
        }
    }
}
