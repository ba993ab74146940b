// A stand-in for Unity's Random, not Unity.
namespace UnityEngine {
	public class Random {
		static readonly System.Random random = new System.Random();

		/// <summary>A whole number from min up to, not including, max.</summary>
		public static int Range(int min, int max) => random.Next(min, max);
	}
}
