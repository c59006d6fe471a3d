// Stand-in for UnityEngine.Resources: reads the game's data from Resources/ in the build output.
// "A/B" is A/B.json or .txt (a TextAsset, or a ScriptableObject read with JsonUtility) or
// A/B.prefab (a placeholder listing the component type names of its root, one a line). Art has no
// files here: art types load as blank placeholders where a file of that name exists, and the art
// fields of a loaded asset are filled with blank placeholders named after it. Loaded assets are cached.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public partial class TextAsset : Object
    {
        readonly string content;
        public TextAsset() : this(string.Empty) { }
        public TextAsset(string text) { content = text ?? string.Empty; }
        public string text => content;
        /// <summary>
        /// The UTF-8 encoding of the text, where Unity returns the file's raw bytes.
        /// </summary>
        public byte[] bytes => System.Text.Encoding.UTF8.GetBytes(content);
        public override string ToString() => content;
    }

    public partial class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
        public static ScriptableObject CreateInstance(Type type) => (ScriptableObject)Engine.CreateInstance(type);
    }

    public static partial class Resources
    {
        static readonly Dictionary<(string, Type), Object> cache = new Dictionary<(string, Type), Object>();

        /// <summary>Resources/ beside the program; the environment variable PILGRIMAGE_RESOURCES points it elsewhere.</summary>
        public static string RootFolder
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PILGRIMAGE_RESOURCES");
                return string.IsNullOrEmpty(path) ? Path.Combine(AppContext.BaseDirectory, "Resources") : path;
            }
        }

        internal static void ClearCache() => cache.Clear();

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        public static Object Load(string path) => Load(path, typeof(Object));

        public static Object Load(string path, Type type)
        {
            path = path.Trim('/');
            if (cache.TryGetValue((path, type), out Object cached) && cached != null) return cached;
            string file = FindFile(path);
            if (file == null) return null;
            Object asset = LoadFile(file, Path.GetFileName(path), type);
            if (asset != null) cache[(path, type)] = asset;
            return asset;
        }

        public static T[] LoadAll<T>(string path) where T : Object => LoadAll(path, typeof(T)).Cast<T>().ToArray();

        public static Object[] LoadAll(string path) => LoadAll(path, typeof(Object));

        /// <summary>Every asset of that type in the folder and its subfolders, by name.</summary>
        public static Object[] LoadAll(string path, Type type)
        {
            string folder = Path.Combine(RootFolder, path.Trim('/'));
            if (!Directory.Exists(folder)) return new Object[0];
            var found = new List<Object>();
            foreach (string file in Directory.GetFiles(folder, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal))
            {
                string relative = Path.GetRelativePath(RootFolder, file).Replace(Path.DirectorySeparatorChar, '/');
                string assetPath = relative.Substring(0, relative.Length - Path.GetExtension(relative).Length);
                Object asset = Load(assetPath, type);
                if (asset != null) found.Add(asset);
            }
            return found.ToArray();
        }

        /// <summary>
        /// Completes at once and frees nothing, so the cache keeps every loaded asset, while Unity
        /// frees unreferenced assets over the following frames.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets()
        {
            var op = new AsyncOperation();
            op.Complete();
            return op;
        }

        static string FindFile(string path)
        {
            string full = Path.Combine(RootFolder, path);
            string dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir)) return null;
            string name = Path.GetFileName(full);
            return Directory.GetFiles(dir, name + ".*").OrderBy(f => f, StringComparer.Ordinal).FirstOrDefault();
        }

        static Object LoadFile(string file, string name, Type type)
        {
            string extension = Path.GetExtension(file).ToLowerInvariant();
            if (extension == ".prefab")
            {
                if (type != typeof(Object) && type != typeof(GameObject) && !typeof(Component).IsAssignableFrom(type)) return null;
                GameObject prefab = LoadPrefab(file, name);
                if (typeof(Component).IsAssignableFrom(type)) return prefab.GetComponent(type);
                return prefab;
            }
            if (IsArt(type))
                return Placeholder(type, name);
            if (extension != ".json" && extension != ".txt") return type == typeof(Object) ? Placeholder(typeof(Object), name) : null;
            string text = File.ReadAllText(file);
            if (type == typeof(Object) || type == typeof(TextAsset)) return new TextAsset(text) { name = name };
            if (typeof(ScriptableObject).IsAssignableFrom(type) && !type.IsAbstract)
            {
                var asset = ScriptableObject.CreateInstance(type);
                JsonUtility.FromJsonOverwrite(text, asset);
                asset.name = name;
                FillArt(asset, name);
                return asset;
            }
            return null;
        }

        /// <summary>The component types come from the project's and the stand-in's assemblies, by name.</summary>
        static GameObject LoadPrefab(string file, string name)
        {
            var types = new List<Type>();
            foreach (string line in File.ReadAllLines(file))
            {
                string typeName = line.Trim();
                if (typeName.Length == 0 || typeName.StartsWith("#")) continue;
                Type t = FindType(typeName);
                if (t == null) Debug.LogError("Prefab " + name + ": unknown component type " + typeName);
                else types.Add(t);
            }
            return Engine.BuildPrefab(name, types.ToArray());
        }

        internal static Type FindType(string typeName)
        {
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type t = assembly.GetType(typeName) ?? assembly.GetType("UnityEngine." + typeName) ?? assembly.GetType("UnityEngine.UI." + typeName)
                    ?? assembly.GetType("UnityEngine.AI." + typeName);
                if (t != null && typeof(Component).IsAssignableFrom(t)) return t;
            }
            return null;
        }

        static readonly Type[] artTypes = { typeof(Sprite), typeof(Texture), typeof(AudioClip), typeof(Material), typeof(Mesh), typeof(Shader), typeof(Font) };

        internal static bool IsArt(Type type) => artTypes.Any(a => a.IsAssignableFrom(type));

        internal static Object Placeholder(Type type, string name)
        {
            var o = (Object)Engine.CreateInstance(type == typeof(Texture) ? typeof(Texture2D) : type);
            o.name = name;
            return o;
        }

        /// <summary>Art fields left empty by the data, in the asset and in its nested classes, get blank
        /// placeholders named after the asset.</summary>
        static void FillArt(object data, string name)
        {
            foreach (FieldInfo f in Engine.SerializedFields(data.GetType()))
                if (IsArt(f.FieldType) && !f.FieldType.IsAbstract && f.GetValue(data) == null)
                    f.SetValue(data, Placeholder(f.FieldType, name));
                else if (f.FieldType.IsClass && !f.FieldType.IsGenericType && Engine.IsSerializableClass(f.FieldType) && f.GetValue(data) is object nested && !(nested is Object))
                    FillArt(nested, name);
        }
    }
}
