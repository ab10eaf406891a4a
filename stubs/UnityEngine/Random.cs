// Stands in for the Unity engine's UnityEngine.Random: a seedable generator.
namespace UnityEngine
{
	public static class Random
	{
		static int s_seed = System.Environment.TickCount;
		static System.Random s_random = new System.Random(s_seed);

		public static int seed
		{
			get { return s_seed; }
			set
			{
				s_seed = value;
				s_random = new System.Random(value);
			}
		}

		public static float value { get { return (float)s_random.NextDouble(); } }

		/// <summary>min inclusive, max exclusive (max when min == max).</summary>
		public static int Range(int min, int max) { return max <= min ? min : s_random.Next(min, max); }

		/// <summary>min and max both inclusive.</summary>
		public static float Range(float min, float max) { return min + (max - min) * (float)s_random.NextDouble(); }
	}
}
