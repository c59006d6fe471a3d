// Stand-in for UnityEngine.GameObject: a Transform and components, tags, layers, activation and
// the searches by name, path and tag.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    public sealed partial class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        /// <summary>A prefab asset loaded through Resources: never in a scene, never awake.</summary>
        internal bool isAsset;
        internal Scene sceneValue;
        string tagValue = "Untagged";

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, Type.EmptyTypes) { }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Transform t = Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
            t.gameObjectRef = this;
            this.components.Add(t);
            if (Engine.buildingAsset > 0) isAsset = true;
            else Engine.Register(this);
            foreach (Type type in components)
                if (type != typeof(RectTransform) && type != typeof(Transform)) AddComponent(type);
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        /// <summary>
        /// Unity only accepts layers 0 to 31 and reports an error for anything else. This stub
        /// stores any int without a check, so an out-of-range layer is kept as set.
        /// </summary>
        public int layer { get; set; }

        /// <summary>
        /// Unity throws when a tag is set that is not defined in the Tag Manager. This stub accepts
        /// any string and stores null or empty as "Untagged", so a misspelt tag goes unnoticed here
        /// and only surfaces in CompareTag or tag checks.
        /// </summary>
        public string tag
        {
            get { return tagValue; }
            set { tagValue = string.IsNullOrEmpty(value) ? "Untagged" : value; }
        }

        public bool CompareTag(string tag) => tagValue == tag;

        public Scene scene => transform.root.gameObject.sceneValue;

        public bool activeSelf => activeSelfValue;

        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || isAsset) return false;
                for (Transform t = transform; t != null; t = t.parentRef)
                    if (!t.gameObjectRef.activeSelfValue) return false;
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (activeSelfValue == value) return;
            bool wasActive = activeInHierarchy;
            activeSelfValue = value;
            bool isActive = activeInHierarchy;
            if (wasActive != isActive) Engine.HierarchyActivationChanged(this, isActive);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type componentType) => Engine.AddComponent(this, componentType);

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            return null;
        }

        public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type && !c.destroyed);

        public T[] GetComponents<T>() => GetComponents(typeof(T)).Cast<T>().ToArray();

        public Component[] GetComponents(Type type) => components.Where(c => type.IsInstanceOfType(c) && !c.destroyed).ToArray();

        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);

        public T GetComponentInChildren<T>(bool includeInactive) => (T)(object)GetComponentInChildren(typeof(T), includeInactive);

        public Component GetComponentInChildren(Type type) => GetComponentInChildren(type, false);

        public Component GetComponentInChildren(Type type, bool includeInactive) =>
            ComponentsInChildren(type, includeInactive).FirstOrDefault();

        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);

        public T[] GetComponentsInChildren<T>(bool includeInactive) =>
            ComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray();

        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) =>
            ComponentsInChildren(type, includeInactive).ToArray();

        /// <summary>Depth first, this object first; inactive objects only when asked for.</summary>
        internal IEnumerable<Component> ComponentsInChildren(Type type, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy && !isAsset) yield break;
            foreach (Component c in GetComponents(type)) yield return c;
            foreach (Transform child in transform.children.ToArray())
            {
                if (!includeInactive && !child.gameObjectRef.activeSelfValue) continue;
                foreach (Component c in child.gameObjectRef.ComponentsInChildren(type, includeInactive)) yield return c;
            }
        }

        public T GetComponentInParent<T>() => (T)(object)GetComponentInParent(typeof(T));

        public Component GetComponentInParent(Type type)
        {
            for (Transform t = transform; t != null; t = t.parentRef)
            {
                if (!t.gameObjectRef.activeInHierarchy && !isAsset) continue;
                Component c = t.gameObjectRef.GetComponent(type);
                if (c != null) return c;
            }
            return null;
        }

        public T[] GetComponentsInParent<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            for (Transform t = transform; t != null; t = t.parentRef)
                if (includeInactive || t.gameObjectRef.activeInHierarchy)
                    list.AddRange(t.gameObjectRef.GetComponents<T>());
            return list.ToArray();
        }

        /// <summary>Calls the named method on every MonoBehaviour of this object.</summary>
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToArray())
                received |= Engine.InvokeMessage(mb, methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);

        /// <summary>
        /// Unlike Unity, this stub ignores the options argument: with RequireReceiver, Unity
        /// reports an error when no MonoBehaviour handles the message. Here the result of each
        /// InvokeMessage is dropped and nothing is ever logged.
        /// </summary>
        public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            foreach (MonoBehaviour mb in ComponentsInChildren(typeof(MonoBehaviour), false).Cast<MonoBehaviour>().ToArray())
                Engine.InvokeMessage(mb, methodName, parameter);
        }

        /// <summary>An active object by name, or by path from a root when the name holds '/'.</summary>
        public static GameObject Find(string name)
        {
            if (name == null) return null;
            if (name.Contains("/"))
            {
                string path = name.TrimStart('/');
                string rootName = path.Split('/')[0];
                string rest = path.Length > rootName.Length ? path.Substring(rootName.Length + 1) : null;
                foreach (GameObject root in Engine.SceneObjects().Where(g => g.transform.parentRef == null && g.name == rootName))
                {
                    Transform t = rest == null ? root.transform : root.transform.Find(rest);
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                return null;
            }
            return Engine.SceneObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

    }
}
