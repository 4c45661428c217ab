/*
 * Builds plEmploymentCollection objects. The collection's data context holds the caller's
 * application context and gets eight lookup value providers registered under string keys before
 * the base factory's after-create notification is raised. Each provider receives the same
 * application context as the collection.
 */
using Britetor.ValueProviders;
using DalreTix.Base.Interfaces;
using DalreTix.Base.DataObjects;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects
{
    public class plEmploymentCollectionFactory: slDataObjectCollectionFactory
	{
		private plEmploymentCollectionFactory()
		{ }

		public static plEmploymentCollection Create(IslAppContext appContext, plEmploymentDataContext dataContext)
		{
			plEmploymentCollection result = new plEmploymentCollection();

			dataContext.AppContext = appContext;
			result.DataObjectContext = dataContext;

			// Registration goes through result.DataObjectContext, so it must follow the assignment
			// above. One variable is reused for all eight providers, and each provider gets its
			// AppContext before it is registered under a key equal to its type name without the
			// ValueProvider suffix.
			IslValueProvider valueProvider = new plPayrollPositionValueProvider();
			valueProvider.AppContext = appContext;
			result.DataObjectContext.ValueProviders.Register("plPayrollPosition", valueProvider);

			valueProvider = new plPayrollSpecialityValueProvider();
			valueProvider.AppContext = appContext;
			result.DataObjectContext.ValueProviders.Register("plPayrollSpeciality", valueProvider);

			valueProvider = new plEndOfEmploymentResValueProvider();
			valueProvider.AppContext = appContext;
			result.DataObjectContext.ValueProviders.Register("plEndOfEmploymentRes", valueProvider);

			valueProvider = new Glx.ValueProviders.gxCompanyValueProvider();
			valueProvider.AppContext = appContext;
			result.DataObjectContext.ValueProviders.Register("gxCompany", valueProvider);

			valueProvider = new Glx.ValueProviders.gxCompanySiteValueProvider();
			valueProvider.AppContext = appContext;
			result.DataObjectContext.ValueProviders.Register("gxCompanySite", valueProvider);

			valueProvider = new Glx.ValueProviders.gxCurrencyValueProvider();
			valueProvider.AppContext = appContext;
			result.DataObjectContext.ValueProviders.Register("gxCurrency", valueProvider);

			valueProvider = new plPayrollPaymentTermValueProvider();
			valueProvider.AppContext = appContext;
			result.DataObjectContext.ValueProviders.Register("plPayrollPaymentTerm", valueProvider);

			valueProvider = new Glx.ValueProviders.gxBankValueProvider();
			valueProvider.AppContext = appContext;
			result.DataObjectContext.ValueProviders.Register("gxBank", valueProvider);

			// Raised only after all eight registrations, so anything reacting to the new
			// collection finds the providers already registered.
			FireAfterCreate(appContext, result);
			return result;
		}

        /// <summary>
        /// Supplies a new plEmploymentDataContext, so every call gets its own freshly registered
        /// set of providers.
        /// </summary>
        public static plEmploymentCollection Create(IslAppContext appContext)
		{
			return Create(appContext, new plEmploymentDataContext());
		}
	}

}//namespace Britetor.Data.DataObjects
