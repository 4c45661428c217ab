/*
 * Creates vlBankExportParamsCollection objects. Create binds the app context to a data context,
 * attaches it to a new collection, registers seven value providers on that context, and calls
 * FireAfterCreate last. The parameterless overload supplies a new vlBankExportParamsDataContext.
 */
using System;
using DalreTix.Base.Interfaces;
using DalreTix.Base.DataObjects;
using Britetor.Data.Structure;
using Britetor.ValueProviders;

namespace Britetor.Data.DataObjects
{
	public class vlBankExportParamsCollectionFactory : slDataObjectCollectionFactory
	{
		private vlBankExportParamsCollectionFactory()
		{

		}

		public static vlBankExportParamsCollection Create(IslAppContext appContext, vlBankExportParamsDataContext dataContext)
		{
			vlBankExportParamsCollection tmpCol = new vlBankExportParamsCollection();
			dataContext.AppContext = appContext;
			tmpCol.DataObjectContext = dataContext;


			// Reused for each provider. Every assignment creates a new instance, which gets
			// appContext and is then registered under its own key.
			IslValueProvider valueProvider;

			valueProvider = new plPeriodValueProvider();
			valueProvider.AppContext = appContext;
			tmpCol.DataObjectContext.ValueProviders.Register("plPeriod", valueProvider);
			// Each key is the provider type name without the ValueProvider suffix; for example,
			// plPayrollLevelValueProvider is registered under "plPayrollLevel".
			valueProvider = new plPayrollLevelValueProvider();
			valueProvider.AppContext = appContext;
			tmpCol.DataObjectContext.ValueProviders.Register("plPayrollLevel", valueProvider);
			valueProvider = new plPayrollPaymentKindValueProvider();
			valueProvider.AppContext = appContext;
			tmpCol.DataObjectContext.ValueProviders.Register("plPayrollPaymentKind", valueProvider);
			valueProvider = new plPayrollProcessValueProvider();
			valueProvider.AppContext = appContext;
			tmpCol.DataObjectContext.ValueProviders.Register("plPayrollProcess", valueProvider);
			valueProvider = new plPayrollTypeValueProvider();
			valueProvider.AppContext = appContext;
			tmpCol.DataObjectContext.ValueProviders.Register("plPayrollType", valueProvider);
			valueProvider = new plPayrollPaymentTermValueProvider();
			valueProvider.AppContext = appContext;
			tmpCol.DataObjectContext.ValueProviders.Register("plPayrollPaymentTerm", valueProvider);
			valueProvider = new plPayrollSpecialityValueProvider();
			valueProvider.AppContext = appContext;
			tmpCol.DataObjectContext.ValueProviders.Register("plPayrollSpeciality", valueProvider);

			// Runs after all seven registrations, so every provider is already on the collection's
			// context when it is called.
			FireAfterCreate(appContext, tmpCol);

			return tmpCol;
		}

		public static vlBankExportParamsCollection Create(IslAppContext appContext)
		{
			return Create(appContext, new vlBankExportParamsDataContext());
		}
	}
}
