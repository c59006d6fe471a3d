/*
 * Keeps named cloud objects that each drift toward a target transform. AddCloud spawns a clone of
 * cloudPrefab and records it under one id in both clouds and targets. RemoveCloud destroys the
 * clone and drops the id from both dictionaries. Update eases every recorded cloud toward its
 * target each frame. The static members reach the shared component through the instance property,
 * which looks it up through WeatherManager on first use.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CloudsEffect : MonoBehaviour
{
    public GameObject cloudPrefab;

    /// <summary>
    /// Per-second easing rate. Update multiplies it by frame time, so at 60 frames per second each
    /// frame closes 0.6 / 60 = 1% of the remaining gap.
    /// </summary>
    private float cloudLerp = 0.6f;

    static CloudsEffect _instance;

    /// <summary>
    /// Keyed by the same ids as clouds. Both are filled in AddCloud and emptied together in
    /// RemoveCloud.
    /// </summary>
    Dictionary<string, Transform> targets = new Dictionary<string, Transform>();

    Dictionary<string, Transform> clouds = new Dictionary<string, Transform>();

    public static CloudsEffect instance
    {
        get
        {
            if (_instance == null)
                _instance = WeatherManager.Get<CloudsEffect>();

            return _instance;
        }
    }

    void Update()
    {
        foreach (var kvp in clouds)
        {
            if (!targets.ContainsKey(kvp.Key))
            {
                continue;
            }

            var cloud = kvp.Value;
            var target = targets[kvp.Key];
            // A destroyed target compares equal to null in Unity, so its cloud is left where it is
            // instead of throwing.
            if (target == null)
                continue;

            cloud.position = Vector3.Lerp(cloud.position, target.position, cloudLerp * Time.deltaTime);
        }
    }

    public static Transform AddCloud(string id = "", Transform target = null, string toNickname = "", Vector3 spawnOffset = new Vector3(), float size = 1)
    {
        // A repeated id logs a message and returns null, leaving the existing cloud untouched.
        if (instance.clouds.ContainsKey(id))
        {
            print("cant add cloud already exists id=" + id);
            return null;
        }

        // A nickname replaces any target passed in.
        if (toNickname != string.Empty)
            target = CharacterManager.FindCharacter(toNickname).transform;

        Transform cloud = GameObject.Instantiate(instance.cloudPrefab).transform;
        cloud.transform.position = target.transform.position + spawnOffset;
        cloud.transform.localScale *= size;

        cloud.gameObject.SetActive(true);
        instance.clouds.Add(id, cloud);
        instance.targets.Add(id, target);

        return cloud;
    }

    public static void SetCloud(string id = "", Transform cloud = null, Vector3 pos = new Vector3(), string toNickname = "")
    {
        if (toNickname != string.Empty)
            pos = MoveManager.GetCharacterPos(toNickname);

        // A non-empty id takes precedence over the cloud argument. The position is set once, and
        // Update keeps pulling a cloud that has a target back toward it.
        if (id != string.Empty)
            cloud = GetCloud(id);

        if (cloud != null)
            cloud.position = pos;
    }



    public static Transform GetCloud(string id)
    {
        if (!instance.clouds.ContainsKey(id))
        {
            print("cant get cloud not exists id=" + id);
            return null;
        }

        return instance.clouds[id];
    }


    public static void RemoveCloud(string id)
    {
        if (!instance.clouds.ContainsKey(id))
        {
            print("cant remove cloud not exists id=" + id);
            return;
        }

        if (instance.clouds[id] != null)
            GameObject.Destroy(instance.clouds[id].gameObject);

        instance.clouds.Remove(id);
        instance.targets.Remove(id);
    }

    public static void RemoveAll()
    {
        // Keys are copied first because RemoveCloud removes entries, and changing a Dictionary
        // while enumerating it throws.
        var array = instance.clouds.Keys.ToArray();
        foreach (var id in array)
        {
            RemoveCloud(id);
        }
    }
}
