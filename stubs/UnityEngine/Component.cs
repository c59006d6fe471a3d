// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour (coroutines, Invoke, print).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class Component : Object
    {
        internal GameObject gameObjectRef;

        public GameObject gameObject => gameObjectRef;
        /// <summary>
        /// With no game object attached, this stub gives null here; Unity throws a
        /// MissingReferenceException when a destroyed component's transform is read.
        /// </summary>
        public Transform transform => gameObjectRef?.transform;

        public string tag
        {
            get { return gameObjectRef.tag; }
            set { gameObjectRef.tag = value; }
        }

        public bool CompareTag(string tag) => gameObjectRef.CompareTag(tag);

        /// <summary>The stand-in's own components hear of their destruction here.</summary>
        internal virtual void OnEngineDestroy() { }

        public T GetComponent<T>() => gameObjectRef.GetComponent<T>();
        public Component GetComponent(Type type) => gameObjectRef.GetComponent(type);
        public Component GetComponent(string type) => gameObjectRef.GetComponent(type);
        public T[] GetComponents<T>() => gameObjectRef.GetComponents<T>();
        public Component[] GetComponents(Type type) => gameObjectRef.GetComponents(type);
        public T GetComponentInChildren<T>() => gameObjectRef.GetComponentInChildren<T>();
        public T GetComponentInChildren<T>(bool includeInactive) => gameObjectRef.GetComponentInChildren<T>(includeInactive);
        public Component GetComponentInChildren(Type type) => gameObjectRef.GetComponentInChildren(type);
        public T[] GetComponentsInChildren<T>() => gameObjectRef.GetComponentsInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive) => gameObjectRef.GetComponentsInChildren<T>(includeInactive);
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) => gameObjectRef.GetComponentsInChildren(type, includeInactive);
        public T GetComponentInParent<T>() => gameObjectRef.GetComponentInParent<T>();
        public Component GetComponentInParent(Type type) => gameObjectRef.GetComponentInParent(type);
        public T[] GetComponentsInParent<T>(bool includeInactive = false) => gameObjectRef.GetComponentsInParent<T>(includeInactive);

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) =>
            gameObjectRef.SendMessage(methodName, value, options);
        public void SendMessage(string methodName, SendMessageOptions options) => gameObjectRef.SendMessage(methodName, options);
        public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) =>
            gameObjectRef.BroadcastMessage(methodName, parameter, options);
    }

    public partial class Behaviour : Component
    {
        bool enabledValue = true;

        public bool enabled
        {
            get { return enabledValue; }
            set
            {
                if (enabledValue == value) return;
                enabledValue = value;
                Engine.EnabledChanged(this);
            }
        }

        public bool isActiveAndEnabled => enabledValue && gameObjectRef != null && gameObjectRef.activeInHierarchy;

        /// <summary>The stand-in's own behaviours hear of OnEnable and OnDisable here.</summary>
        internal virtual void OnEngineEnable() { }
        internal virtual void OnEngineDisable() { }
    }

    public partial class MonoBehaviour : Behaviour
    {

        public static void print(object message) => Debug.Log(message);

        /// <summary>Runs to the first yield at once; null (with an error) on an inactive object, as Unity does.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (!gameObjectRef.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            return Engine.StartCoroutine(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);

        public Coroutine StartCoroutine(string methodName, object value)
        {
            var method = Engine.FindMethod(GetType(), methodName, value);
            if (method == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            object[] args = method.GetParameters().Length == 0 ? null : new[] { value };
            var routine = (IEnumerator)method.Invoke(this, args);
            if (!gameObjectRef.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            return Engine.StartCoroutine(this, routine, methodName);
        }

        public void StopCoroutine(Coroutine routine) => Engine.StopCoroutines(this, c => c == routine);
        public void StopCoroutine(IEnumerator routine) => Engine.StopCoroutines(this, c => c.Root == routine);
        public void StopCoroutine(string methodName) => Engine.StopCoroutines(this, c => c.methodName == methodName);
        public void StopAllCoroutines() => Engine.StopCoroutines(this, c => true);

        public void Invoke(string methodName, float time) => Engine.AddInvoke(this, methodName, time, -1f);
        public void CancelInvoke() => Engine.CancelInvoke(this, null);
        public void CancelInvoke(string methodName) => Engine.CancelInvoke(this, methodName);
        public bool IsInvoking(string methodName) => Engine.IsInvoking(this, methodName);
    }
}
