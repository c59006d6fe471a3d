using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A swarm of single flies buzzing around this object, each one its own object so it can be
/// swatted alone.
/// </summary>
public class FliesSystem : MonoBehaviour
{
    public GameObject flyPrefab;

    public int fliesCount = 10;

    public float radius = 1.5f;

    public float speed = 3f;

    List<Transform> flies;

    public List<Transform> GetFlies
    {
        get
        {
            if (flies == null)
                SpawnFlies();

            return flies;
        }
    }

    void Start()
    {
        if (flies == null)
            SpawnFlies();
    }

    void SpawnFlies()
    {
        flies = new List<Transform>();

        for (int i = 0; i < fliesCount; i++)
        {
            var fly = Instantiate(flyPrefab, transform).transform;
            fly.gameObject.SetActive(true);
            flies.Add(fly);
        }
    }

    /// <summary>
    /// Each fly circles the centre at its own phase and height, so the swarm never lines up.
    /// </summary>
    void Update()
    {
        for (int i = 0; i < flies.Count; i++)
        {
            var angle = Time.time * speed + i * (2 * Mathf.PI / flies.Count);
            var height = Mathf.Sin(Time.time * speed * 2 + i) * radius * 0.5f + radius;
            flies[i].localPosition = new Vector3(Mathf.Cos(angle) * radius, height, Mathf.Sin(angle) * radius);
        }
    }
}
