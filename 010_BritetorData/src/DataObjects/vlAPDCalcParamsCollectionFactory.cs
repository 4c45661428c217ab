/*
 * Creates vlAPDCalcParamsCollection objects by binding the app context to a data context,
 * attaching it to a new collection and calling FireAfterCreate before returning it.
 */
using System;
using DalreTix.Base.Interfaces;
using DalreTix.Base.DataObjects;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects
{
	public class vlAPDCalcParamsCollectionFactory : slDataObjectCollectionFactory
	{
		private vlAPDCalcParamsCollectionFactory()
		{

		}

		public static vlAPDCalcParamsCollection Create(IslAppContext appContext, vlAPDCalcParamsDataContext dataContext)
		{
			vlAPDCalcParamsCollection tmpCol = new vlAPDCalcParamsCollection();
			dataContext.AppContext = appContext;
			tmpCol.DataObjectContext = dataContext;

			// Runs after the context is wired, so the collection it receives already carries its
			// DataObjectContext.
			FireAfterCreate(appContext, tmpCol);

			return tmpCol;
		}

		public static vlAPDCalcParamsCollection Create(IslAppContext appContext)
		{
			return Create(appContext, new vlAPDCalcParamsDataContext());
		}
	}
}
