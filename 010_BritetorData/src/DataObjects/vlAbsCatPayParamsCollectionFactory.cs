/*
 * Creates vlAbsCatPayParamsCollection objects. The app context is bound to a data context attached
 * to a new collection, a plPeriodValueProvider is registered on that context as "plPeriod", and
 * FireAfterCreate is called last.
 */
using System;
using DalreTix.Base.Interfaces;
using DalreTix.Base.DataObjects;
using Britetor.Data.Structure;
using Britetor.ValueProviders;

namespace Britetor.Data.DataObjects
{
	public class vlAbsCatPayParamsCollectionFactory : slDataObjectCollectionFactory
	{
		private vlAbsCatPayParamsCollectionFactory()
		{

		}

		public static vlAbsCatPayParamsCollection Create(IslAppContext appContext, vlAbsCatPayParamsDataContext dataContext)
		{
			vlAbsCatPayParamsCollection tmpCol = new vlAbsCatPayParamsCollection();
			dataContext.AppContext = appContext;
			tmpCol.DataObjectContext = dataContext;


			IslValueProvider valueProvider;

			valueProvider = new plPeriodValueProvider();
			valueProvider.AppContext = appContext;
			tmpCol.DataObjectContext.ValueProviders.Register("plPeriod", valueProvider);

			// Called after registration, so the "plPeriod" provider is already registered on the
			// collection's context when it runs.
			FireAfterCreate(appContext, tmpCol);

			return tmpCol;
		}

		public static vlAbsCatPayParamsCollection Create(IslAppContext appContext)
		{
			return Create(appContext, new vlAbsCatPayParamsDataContext());
		}
	}
}
