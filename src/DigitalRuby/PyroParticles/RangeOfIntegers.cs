using System;

namespace DigitalRuby.PyroParticles
{
	/// <summary>
	/// Threadsafe read-only range of integers
	/// </summary>
	[Serializable]
	public struct RangeOfIntegers
	{
		/// <summary>
		/// Minimum value
		/// </summary>
		public int Minimum;

		/// <summary>
		/// Maximum value
		/// </summary>
		public int Maximum;
	}
}
