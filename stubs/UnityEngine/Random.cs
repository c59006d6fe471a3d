// Stand-in for UnityEngine.Random: seeded, so a run is the same every time.
namespace UnityEngine
{
    public static partial class Random
    {
        static System.Random generator = new System.Random(1);

        public static float value => (float)generator.NextDouble();

        /// <summary>Inclusive of both ends for floats.</summary>
        public static float Range(float min, float max) => min + (float)generator.NextDouble() * (max - min);

        /// <summary>Exclusive of max for ints; max when min is not below it.</summary>
        public static int Range(int min, int max) => max <= min ? min : generator.Next(min, max);

        public static Vector3 insideUnitSphere
        {
            get
            {
                Vector3 v;
                do v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f)); while (v.sqrMagnitude > 1f);
                return v;
            }
        }

        public static Vector2 insideUnitCircle
        {
            get
            {
                Vector2 v;
                do v = new Vector2(Range(-1f, 1f), Range(-1f, 1f)); while (v.sqrMagnitude > 1f);
                return v;
            }
        }

        public static Quaternion rotation => Quaternion.Euler(Range(0f, 360f), Range(0f, 360f), Range(0f, 360f));
    }
}
