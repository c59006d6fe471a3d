// Stand-in for UnityEngine.ParticleSystem: play state and the module values the game sets; no
// particles are simulated.
namespace UnityEngine
{
    public enum ParticleSystemShapeType { Sphere = 0, Hemisphere = 2, Cone = 4, Box = 5, Circle = 10 }

    public partial class ParticleSystem : Component
    {
        bool playing;
        readonly MainModuleData mainData = new MainModuleData();
        readonly ShapeModuleData shapeData = new ShapeModuleData();
        readonly EmissionModuleData emissionData = new EmissionModuleData();

        internal class MainModuleData
        {
            public MinMaxGradient startColor = new MinMaxGradient(Color.white);
            public MinMaxCurve startSize = new MinMaxCurve(1f), startSpeed = new MinMaxCurve(5f), startLifetime = new MinMaxCurve(5f);
            public float duration = 5f, simulationSpeed = 1f;
            public bool loop = true, playOnAwake = true;
            public int maxParticles = 1000;
        }

        internal class ShapeModuleData
        {
            public float radius = 1f, angle = 25f;
            public Vector3 scale = Vector3.one, position;
            public ParticleSystemShapeType shapeType = ParticleSystemShapeType.Cone;
            public bool enabled = true;
        }

        internal class EmissionModuleData
        {
            public bool enabled = true;
            public MinMaxCurve rateOverTime = new MinMaxCurve(10f);
        }

        public bool isPlaying => playing && gameObject.activeInHierarchy;
        public bool isStopped => !playing;
        public int particleCount => 0;
        public MainModule main => new MainModule(mainData);
        public ShapeModule shape => new ShapeModule(shapeData);
        public EmissionModule emission => new EmissionModule(emissionData);

        public void Play() => Play(true);
        public void Play(bool withChildren)
        {
            playing = true;
            if (withChildren) foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>()) if (p != this) p.playing = true;
        }

        public void Stop() => Stop(true);
        public void Stop(bool withChildren)
        {
            playing = false;
            if (withChildren) foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>()) if (p != this) p.playing = false;
        }

        public void Pause() { playing = false; }
        public void Clear() { }
        public void Clear(bool withChildren) { }
        public void Emit(int count) { }

        public struct MinMaxGradient
        {
            public Color color { get; set; }
            public Color colorMin { get; set; }
            public Color colorMax { get; set; }
            public MinMaxGradient(Color color) { this.color = color; colorMin = color; colorMax = color; }
            public MinMaxGradient(Color min, Color max) { color = max; colorMin = min; colorMax = max; }
            public static implicit operator MinMaxGradient(Color color) => new MinMaxGradient(color);
        }

        public struct MinMaxCurve
        {
            public float constant { get; set; }
            public float constantMin { get; set; }
            public float constantMax { get; set; }
            public MinMaxCurve(float constant) { this.constant = constant; constantMin = constant; constantMax = constant; }
            public MinMaxCurve(float min, float max) { constant = max; constantMin = min; constantMax = max; }
            public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve(constant);
        }

        public struct MainModule
        {
            readonly MainModuleData data;
            internal MainModule(MainModuleData data) { this.data = data; }
            public MinMaxGradient startColor { get => data.startColor; set => data.startColor = value; }
            public MinMaxCurve startSize { get => data.startSize; set => data.startSize = value; }
            public MinMaxCurve startSpeed { get => data.startSpeed; set => data.startSpeed = value; }
            public MinMaxCurve startLifetime { get => data.startLifetime; set => data.startLifetime = value; }
            public float duration { get => data.duration; set => data.duration = value; }
            public float simulationSpeed { get => data.simulationSpeed; set => data.simulationSpeed = value; }
            public bool loop { get => data.loop; set => data.loop = value; }
            public bool playOnAwake { get => data.playOnAwake; set => data.playOnAwake = value; }
            public int maxParticles { get => data.maxParticles; set => data.maxParticles = value; }
        }

        public struct ShapeModule
        {
            readonly ShapeModuleData data;
            internal ShapeModule(ShapeModuleData data) { this.data = data; }
            public float radius { get => data.radius; set => data.radius = value; }
            public float angle { get => data.angle; set => data.angle = value; }
            public Vector3 scale { get => data.scale; set => data.scale = value; }
            public Vector3 position { get => data.position; set => data.position = value; }
            public ParticleSystemShapeType shapeType { get => data.shapeType; set => data.shapeType = value; }
            public bool enabled { get => data.enabled; set => data.enabled = value; }
        }

        public struct EmissionModule
        {
            readonly EmissionModuleData data;
            internal EmissionModule(EmissionModuleData data) { this.data = data; }
            public bool enabled { get => data.enabled; set => data.enabled = value; }
            public MinMaxCurve rateOverTime { get => data.rateOverTime; set => data.rateOverTime = value; }
        }
    }
}
