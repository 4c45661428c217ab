using System;

namespace DalreTix.Base
{
	/// <summary>
	/// System helpers shared by the data objects.
	/// </summary>
	public static class slSys
	{
		/// <summary>
		/// A new identifier for a record; the data objects store it as its string form.
		/// </summary>
		public static Guid NewGuid()
		{
			return Guid.NewGuid();
		}
	}

	public static class slDecimalExtensions
	{
		/// <summary>
		/// Rounds to the given number of decimals, halves away from zero (12.345 to 2 gives 12.35).
		/// </summary>
		public static decimal slRound(this decimal value, short decimals)
		{
			return Math.Round(value, decimals, MidpointRounding.AwayFromZero);
		}
	}
}
