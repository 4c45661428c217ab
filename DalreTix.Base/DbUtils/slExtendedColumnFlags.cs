/*
 * Bit flags that a table column keeps in its ExtendedProperties, under the key named by
 * slExtendedColumnProperties.Flags. They combine with | and are tested with &.
 */
using System;

namespace DalreTix.Base.DbUtils
{
	/// <summary>
	/// Flags a table column carries in its ExtendedProperties under slExtendedColumnProperties.Flags.
	/// </summary>
	[Flags]
	[Serializable]
	public enum slExtendedColumnFlags : long
	{
		None = 0,
		PrimaryKey = 0x1,
		NotNull = 0x2,
		ReadOnly = 0x4,
		Required = 0x8,
		RequiredValue = 0x10,
		primaryKeyExt = 0x20,
		fPrimaryKey = 0x40,
		cfPrimaryKey = 0x80,
		cfIdentity = 0x100,
		AutoIncrement = 0x200,
		SYSTEM = 0x400,
		Protected = 0x800,
		CursorKeyField = 0x1000,
		slIdentifier2 = 0x2000,
		slIdentifier3 = 0x4000,
		COMPUTED = 0x8000,
		ComputedField = 0x10000,
		calculatedCol = 0x20000,
		CalcValue = 0x40000,
		ManualRefresh = 0x80000,
		INTERNALONLY = 0x100000,
		INDUSTRYSPECIFIC = 0x200000,
		NVarChar = 0x400000,
		StoreHere = 0x800000,
		Virtual = 0x1000000,
		fVirtual = 0x2000000,
		cfNoDb = 0x4000000,
		Optional = 0x8000000,
		DO_NOT_UPSERT = 0x10000000,
		clnDiscardAfterLoad = 0x20000000,
		READ_ONLY = 0x40000000,
		/// <summary>
		/// DELETED is above int's maximum and PLAIN needs a 33rd bit. That is why the enum is
		/// backed by long, and copying these flags through an int would lose them.
		/// </summary>
		DELETED = 0x80000000,
		PLAIN = 0x100000000,
	}

	public static class slExtendedColumnProperties
	{
		/// <summary>
		/// The ExtendedProperties key of a column's slExtendedColumnFlags.
		/// </summary>
		public const string Flags = "slColumnFlags";
	}
}
