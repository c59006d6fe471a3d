using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace Pilgrimage.Player
{
    public static partial class Scenes
    {
        /// <summary>A region: a root named after it with Region, holding the region's props.</summary>
        static void BuildRegion(Location location)
        {
            var root = new GameObject(location.ToString());
            root.AddComponent<Region>();
            AddProps(root.transform, location.ToString());
        }

        static Dictionary<string, string[]> props;

        /// <summary>The props the scripts name in a region or chunk (Resources/Utils/scenario-props.json):
        /// plain objects with a renderer, a path's parts nested; "path:Type" also adds that UnityEngine
        /// component (a swarm the scripts play as a ParticleSystem); a part written "name@x,z" stands
        /// at that place of the world (each flock of birds at its task's spot).</summary>
        static void AddProps(Transform parent, string owner)
        {
            if (props == null)
                props = System.Text.Json.JsonSerializer.Deserialize<Dictionary<string, string[]>>(Resources.Load<TextAsset>("Utils/scenario-props").text);
            if (!props.TryGetValue(owner, out string[] paths)) return;
            foreach (string entry in paths)
            {
                string[] path = entry.Split(':');
                Transform t = parent;
                foreach (string part in path[0].Split('/'))
                {
                    string[] placed = part.Split('@', ',');
                    t = t.Find(placed[0]) ?? Child(placed[0], t);
                    if (placed.Length == 3) t.position = new Vector3(float.Parse(placed[1], CultureInfo.InvariantCulture), 0f, float.Parse(placed[2], CultureInfo.InvariantCulture));
                }
                if (path.Length > 1) t.gameObject.AddComponent(typeof(Component).Assembly.GetType("UnityEngine." + path[1]));
                if (t.GetComponent<Renderer>() == null) t.gameObject.AddComponent<MeshRenderer>();
            }
        }

        /// <summary>A chunk: a root named after it with its ScenarioChunk subclass (or ScenarioChunk),
        /// its flat ground on the Terrain layer (where the game's shots aim), its spots and spot arrays
        /// laid out from the baked data, and its props.</summary>
        static void BuildChunk(MetaChunk meta)
        {
            Type type = typeof(ScenarioChunk).Assembly.GetType(meta.name);
            if (type == null || !typeof(ScenarioChunk).IsAssignableFrom(type)) type = typeof(ScenarioChunk);
            var root = new GameObject(meta.name);
            root.transform.position = meta.pos;
            root.transform.eulerAngles = meta.rot;
            var box = root.AddComponent<BoxCollider>();
            box.center = meta.boxCenter;
            box.size = meta.size;
            root.AddComponent(type);
            GameObject ground = Child("Ground", root.transform).gameObject;
            ground.layer = LayerMask.NameToLayer("Terrain");
            ground.AddComponent<BoxCollider>().size = new Vector3(meta.size.x, 0f, meta.size.z);
            Transform spots = Child("Spots", root.transform);
            foreach (Spot spot in meta.spots.Values)
            {
                Transform t = Child(spot.name, spots);
                t.position = spot.spot;
                t.eulerAngles = spot.rot;
            }
            Transform arrays = Child("SpotsArray", root.transform);
            foreach (SpotArray array in meta.spotsArray.Values)
            {
                Transform parent = Child(array.name, arrays);
                for (int i = 0; i < array.spots.Length; i++)
                {
                    Transform t = Child(array.name + i, parent);
                    t.position = array.spots[i];
                    if (array.spotsRotation != null && i < array.spotsRotation.Length) t.eulerAngles = array.spotsRotation[i];
                }
            }
            foreach (string group in new[] { "PropsNear", "PropsFar", "Items" })
                Child(group, root.transform);
            AddProps(root.transform.Find("PropsFar"), meta.name);
        }
    }
}
