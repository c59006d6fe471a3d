// Stand-in for UnityEngine.ParticleSystem: play state (playing from the start, as Unity's play on
// awake) and the module values the game sets; no particles are simulated.
namespace UnityEngine
{
    public partial class ParticleSystem : Component
    {
        bool playing = true;
        readonly MainModuleData mainData = new MainModuleData();
        readonly ShapeModuleData shapeData = new ShapeModuleData();

        internal class MainModuleData
        {
            public MinMaxGradient startColor = new MinMaxGradient(Color.white);
        }

        internal class ShapeModuleData
        {
            public float radius = 1f;
        }

        public bool isPlaying => playing && gameObject.activeInHierarchy;
        public MainModule main => new MainModule(mainData);
        public ShapeModule shape => new ShapeModule(shapeData);

        /// <summary>
        /// Play and Stop change only this system and take no withChildren argument, unlike Unity,
        /// whose defaults also play or stop the child particle systems.
        /// </summary>
        public void Play() { playing = true; }
        public void Stop() { playing = false; }

        public struct MinMaxGradient
        {
            public Color color { get; set; }
            public MinMaxGradient(Color color) { this.color = color; }
            public static implicit operator MinMaxGradient(Color color) => new MinMaxGradient(color);
        }

        public struct MainModule
        {
            readonly MainModuleData data;
            internal MainModule(MainModuleData data) { this.data = data; }
            public MinMaxGradient startColor { get => data.startColor; set => data.startColor = value; }
        }

        public struct ShapeModule
        {
            readonly ShapeModuleData data;
            internal ShapeModule(ShapeModuleData data) { this.data = data; }
            public float radius { get => data.radius; set => data.radius = value; }
        }
    }
}
