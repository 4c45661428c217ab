/*
 * Creates vlAPDExportParamsCollection objects. Create binds the app context to a data context,
 * attaches it to a new collection, registers a plPeriodValueProvider under the key "plPeriod" on
 * that context, and only then calls FireAfterCreate.
 */
using System;
using DalreTix.Base.Interfaces;
using DalreTix.Base.DataObjects;
using Britetor.Data.Structure;
using Britetor.ValueProviders;

namespace Britetor.Data.DataObjects
{
	public class vlAPDExportParamsCollectionFactory : slDataObjectCollectionFactory
	{
		private vlAPDExportParamsCollectionFactory()
		{

		}

		public static vlAPDExportParamsCollection Create(IslAppContext appContext, vlAPDExportParamsDataContext dataContext)
		{
			vlAPDExportParamsCollection tmpCol = new vlAPDExportParamsCollection();
			dataContext.AppContext = appContext;
			tmpCol.DataObjectContext = dataContext;


			IslValueProvider valueProvider;

			// The provider is given the same appContext as the data context before it is
			// registered.
			valueProvider = new plPeriodValueProvider();
			valueProvider.AppContext = appContext;
			tmpCol.DataObjectContext.ValueProviders.Register("plPeriod", valueProvider);

			FireAfterCreate(appContext, tmpCol);

			return tmpCol;
		}

		public static vlAPDExportParamsCollection Create(IslAppContext appContext)
		{
			return Create(appContext, new vlAPDExportParamsDataContext());
		}
	}
}
