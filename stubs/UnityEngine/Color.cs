// Stand-in for the Unity engine: Color and UnityEngine.Random (over System.Random).
namespace UnityEngine
{
	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color red { get { return new Color(1, 0, 0); } }
		public static Color yellow { get { return new Color(1, 0.92156863f, 0.015686275f); } }
		public static Color green { get { return new Color(0, 1, 0); } }
		public static Color black { get { return new Color(0, 0, 0); } }
		public static Color white { get { return new Color(1, 1, 1); } }
	}

	public static class Random
	{
		static System.Random sRandom = new System.Random();

		/// <summary>Makes the following draws repeatable (Engine.Reset leaves the generator as it is).</summary>
		public static void InitState(int seed) { sRandom = new System.Random(seed); }

		/// <summary>
		/// Draws from System.Random, so a seed gives other numbers than in Unity, and 1 never comes
		/// back, while Unity's value includes 1.
		/// </summary>
		public static float value { get { return (float)sRandom.NextDouble(); } }

		/// <summary>min inclusive, max exclusive; min when the range is empty.</summary>
		public static int Range(int min, int max) { return max > min ? sRandom.Next(min, max) : min; }

		public static float Range(float min, float max) { return min + (max - min) * value; }

		public static Color ColorHSV(float hueMin, float hueMax, float saturationMin, float saturationMax, float valueMin, float valueMax)
		{
			float h = Range(hueMin, hueMax) % 1 * 6, s = Range(saturationMin, saturationMax), v = Range(valueMin, valueMax);
			int i = (int)h % 6;
			float f = h - (int)h, p = v * (1 - s), q = v * (1 - s * f), t = v * (1 - s * (1 - f));
			switch (i)
			{
				case 0: return new Color(v, t, p);
				case 1: return new Color(q, v, p);
				case 2: return new Color(p, v, t);
				case 3: return new Color(p, q, v);
				case 4: return new Color(t, p, v);
				default: return new Color(v, p, q);
			}
		}
	}
}
