// Stand-in for UnityEngine.SceneManagement: the host registers each scene as a function that
// builds its root objects; LoadScene builds it at the end of the frame (Single destroys every
// object not kept by DontDestroyOnLoad), Additive keeps the others, UnloadSceneAsync destroys a
// scene's roots. An unknown name logs an error and loads nothing. A Single load unloads the other
// scenes newest first.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    internal sealed class SceneData
    {
        public string name;
        public int handle;
        public int buildIndex = -1;
        public bool isLoaded = true;
        public readonly List<GameObject> roots = new List<GameObject>();
    }

    public partial struct Scene : IEquatable<Scene>
    {
        internal SceneData data;
        internal Scene(SceneData data) { this.data = data; }

        public string name => data?.name;
        public int handle => data?.handle ?? 0;
        public int buildIndex => data?.buildIndex ?? -1;
        public bool isLoaded => data != null && data.isLoaded;

        public static bool operator ==(Scene a, Scene b) => a.data == b.data;
        public static bool operator !=(Scene a, Scene b) => a.data != b.data;
        public bool Equals(Scene other) => data == other.data;
        public override bool Equals(object other) => other is Scene s && s.data == data;
        public override int GetHashCode() => handle;
    }

    public static partial class SceneManager
    {
        static readonly Dictionary<string, Action> registry = new Dictionary<string, Action>();
        static readonly List<string> buildOrder = new List<string>();
        static readonly List<SceneData> loaded = new List<SceneData>();
        static readonly List<(string name, LoadSceneMode mode, AsyncOperation op)> pendingLoads = new List<(string, LoadSceneMode, AsyncOperation)>();
        static readonly List<(SceneData scene, AsyncOperation op)> pendingUnloads = new List<(SceneData, AsyncOperation)>();
        static SceneData active;
        static SceneData building;
        static SceneData dontDestroy;
        static int nextHandle;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event UnityAction<Scene> sceneUnloaded;

        /// <summary>Host side: a scene, by name, as the function that creates its root objects.</summary>
        public static void Register(string name, Action build)
        {
            if (!registry.ContainsKey(name)) buildOrder.Add(name);
            registry[name] = build;
        }

        internal static void ResetScenes()
        {
            loaded.Clear();
            pendingLoads.Clear();
            pendingUnloads.Clear();
            active = new SceneData { name = "Untitled", handle = ++nextHandle };
            loaded.Add(active);
            dontDestroy = null;
            building = null;
            sceneLoaded = null;
            sceneUnloaded = null;
        }

        static SceneManager() { ResetScenes(); }

        public static Scene GetActiveScene() => new Scene(active);
        public static Scene GetSceneByName(string name) => new Scene(loaded.FirstOrDefault(s => s.name == name));

        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);

        public static void LoadScene(string sceneName, LoadSceneMode mode) => Queue(sceneName, mode);

        public static void LoadScene(int sceneBuildIndex) => LoadScene(buildOrder.ElementAtOrDefault(sceneBuildIndex) ?? "#" + sceneBuildIndex);

        public static AsyncOperation LoadSceneAsync(string sceneName) => LoadSceneAsync(sceneName, LoadSceneMode.Single);

        /// <summary>
        /// The operation completes at the end of the frame in which it was asked for, where Unity
        /// spreads an async load over later frames and reports its progress.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) => Queue(sceneName, mode);

        static AsyncOperation Queue(string sceneName, LoadSceneMode mode)
        {
            if (sceneName == null || !registry.ContainsKey(sceneName))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
                return null;
            }
            var op = new AsyncOperation();
            pendingLoads.Add((sceneName, mode, op));
            return op;
        }

        public static AsyncOperation UnloadSceneAsync(string sceneName) => UnloadSceneAsync(GetSceneByName(sceneName));

        public static AsyncOperation UnloadSceneAsync(Scene scene)
        {
            if (scene.data == null || !loaded.Contains(scene.data) || loaded.Count(s => s != dontDestroy) <= 1)
            {
                Debug.LogError("Unloading the last loaded scene or an invalid scene is not supported");
                return null;
            }
            var op = new AsyncOperation();
            pendingUnloads.Add((scene.data, op));
            return op;
        }

        /// <summary>End of frame: unloads, then loads, in the order asked.</summary>
        internal static void ProcessPending()
        {
            while (pendingUnloads.Count > 0)
            {
                var (scene, op) = pendingUnloads[0];
                pendingUnloads.RemoveAt(0);
                Unload(scene);
                op.Complete();
            }
            while (pendingLoads.Count > 0)
            {
                var (name, mode, op) = pendingLoads[0];
                pendingLoads.RemoveAt(0);
                Load(name, mode);
                op.Complete();
            }
        }

        static void Unload(SceneData scene)
        {
            if (!loaded.Contains(scene)) return;
            foreach (GameObject root in scene.roots.ToArray()) Engine.DestroyNow(root);
            scene.isLoaded = false;
            loaded.Remove(scene);
            if (active == scene) active = loaded.FirstOrDefault(s => s != dontDestroy) ?? active;
            sceneUnloaded?.Invoke(new Scene(scene));
        }

        static void Load(string name, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
                foreach (SceneData s in loaded.Where(s => s != dontDestroy).Reverse().ToArray()) Unload(s);
            var scene = new SceneData { name = name, handle = ++nextHandle, buildIndex = buildOrder.IndexOf(name) };
            loaded.Add(scene);
            if (mode == LoadSceneMode.Single || active == null || !active.isLoaded)
            {
                active = scene;
                Time.levelLoadTime = Time.time;
            }
            building = scene;
            Engine.suspendLifecycle++;
            try
            {
                registry[name]();
                foreach (GameObject root in scene.roots.ToArray()) Engine.FillSerializedReferences(root);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            finally
            {
                Engine.suspendLifecycle--;
                building = null;
            }
            foreach (GameObject root in scene.roots.ToArray()) Engine.ActivateHierarchy(root);
            sceneLoaded?.Invoke(new Scene(scene), mode);
        }

        internal static void MoveToDontDestroyOnLoad(GameObject root)
        {
            if (dontDestroy == null)
            {
                dontDestroy = new SceneData { name = "DontDestroyOnLoad", handle = ++nextHandle };
                loaded.Add(dontDestroy);
            }
            RemoveRoot(root);
            root.sceneValue = new Scene(dontDestroy);
            dontDestroy.roots.Add(root);
        }

        internal static void AddRoot(GameObject go, Scene scene)
        {
            SceneData target = scene.data != null && loaded.Contains(scene.data) ? scene.data : building ?? active;
            go.sceneValue = new Scene(target);
            target.roots.Add(go);
        }

        internal static void RemoveRoot(GameObject go)
        {
            go.sceneValue.data?.roots.Remove(go);
        }

        internal static int RootIndex(GameObject go) => go.sceneValue.data?.roots.IndexOf(go) ?? 0;

        internal static void SetRootIndex(GameObject go, int index)
        {
            List<GameObject> roots = go.sceneValue.data?.roots;
            if (roots == null) return;
            roots.Remove(go);
            roots.Insert(Math.Max(0, Math.Min(index, roots.Count)), go);
        }
    }
}
