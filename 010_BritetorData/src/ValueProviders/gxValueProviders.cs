/*
 * Defines five lookup providers that each bind plLookupValueProvider to one gx table name with the
 * "gx" column prefix. For example, gxBankValueProvider finds rows of gxBank by the gxID column and
 * reads gx-prefixed fields, with the bare field name as the fallback column.
 */
using Britetor.ValueProviders;

namespace Glx.ValueProviders
{
	// Lookups of the general ("gx") tables that the payroll objects use.

	public class gxCurrencyValueProvider : plLookupValueProvider
	{
		public gxCurrencyValueProvider() : base("gxCurrency", "gx") { }
	}

	public class gxCompanyValueProvider : plLookupValueProvider
	{
		public gxCompanyValueProvider() : base("gxCompany", "gx") { }
	}

	public class gxCompanySiteValueProvider : plLookupValueProvider
	{
		public gxCompanySiteValueProvider() : base("gxCompanySite", "gx") { }
	}

	public class gxBankValueProvider : plLookupValueProvider
	{
		public gxBankValueProvider() : base("gxBank", "gx") { }
	}

	public class gxCountryValueProvider : plLookupValueProvider
	{
		public gxCountryValueProvider() : base("gxCountry", "gx") { }
	}
}
