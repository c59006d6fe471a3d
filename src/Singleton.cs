/*
 * Gives each MonoBehaviour type one lazily found instance, and runs the scene-loaded setup once
 * for the scene active at Awake.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class Singleton<T> : Manager where T : MonoBehaviour {

    static T _instance;

    public static T instance
    {
        get
        {
            if (_instance == null)
                _instance = (T)GameObject.FindObjectOfType(typeof(T));

            return _instance;
        }
    }

    public override void Awake()
    {
        base.Awake();

        OnSceneLoaded(SceneManager.GetActiveScene(), LoadSceneMode.Single);
    }
}
