using System.Data;

namespace DalreTix.Base.Interfaces
{
	/// <summary>
	/// The running application's session, handed in by the host. The data objects ask it for
	/// lookup data and for the decimal places of the kinds of values they round.
	/// </summary>
	public interface IslAppContext
	{
		/// <summary>
		/// The rows of a lookup table (e.g. "plPeriod", "gxCurrency"), or null when the host has none.
		/// </summary>
		DataTable GetLookupTable(string tableName);

		/// <summary>
		/// Decimal places set for a kind of value ("ho" hours, "da" days, "fa" factors, "ex" exchange
		/// rates) of a module ("pl", or null for the whole application); null when not set.
		/// </summary>
		short? GetDecimalPlaces(string module, string kind);
	}

	/// <summary>
	/// Gives field values of the records of one lookup, found by key.
	/// </summary>
	public interface IslValueProvider
	{
		IslAppContext AppContext { get; set; }

		/// <summary>
		/// The value of the field (named as the data object's property) of the record with the given
		/// key; null when there is no such record or field.
		/// </summary>
		object GetValue(object key, string fieldName);
	}
}
