using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Pilgrimage.Player
{
    /// <summary>
    /// The game's scenes, as the engine would load them: each builds its root objects with the
    /// project's own components; the stand-in then fills their serialized references.
    /// </summary>
    public static partial class Scenes
    {
        /// <summary>Registers Start, Game, EndChapter, EndGame, and a scene for every region and chunk of the baked world.</summary>
        public static void RegisterAll()
        {
            SceneManager.Register("Start", BuildStart);
            SceneManager.Register("Game", BuildGame);
            SceneManager.Register("EndChapter", () => Panel<EndChapterPanel>("EndChapterPanel"));
            SceneManager.Register("EndGame", () => Panel<EndGamePanel>("EndGamePanel"));
            foreach (var region in ScenarioManager.metaRegions)
            {
                Location location = region.Key;
                SceneManager.Register(location.ToString(), () => BuildRegion(location));
                foreach (MetaChunk meta in region.Value.Values)
                {
                    MetaChunk chunk = meta;
                    SceneManager.Register(chunk.name, () => BuildChunk(chunk));
                }
            }
        }

        static GameObject UI(string name, Transform parent = null, params Type[] components)
        {
            var go = new GameObject(name, new[] { typeof(RectTransform) }.Concat(components).ToArray());
            if (parent != null) go.transform.SetParent(parent, false);
            return go;
        }

        static T Panel<T>(string name) where T : Component
        {
            var panel = UI(name, null, typeof(T)).GetComponent<T>();
            Engine.FillSerializedReferences(panel.gameObject);
            return panel;
        }

        static Transform Child(string name, Transform parent)
        {
            var t = new GameObject(name).transform;
            t.SetParent(parent, false);
            return t;
        }
    }
}
