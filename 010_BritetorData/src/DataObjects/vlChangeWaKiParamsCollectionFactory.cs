/*
 * Creates vlChangeWaKiParamsCollection objects by binding the app context to a data context,
 * attaching it to a new collection and calling FireAfterCreate before returning.
 */
using System;
using DalreTix.Base.Interfaces;
using DalreTix.Base.DataObjects;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects
{
	public class vlChangeWaKiParamsCollectionFactory : slDataObjectCollectionFactory
	{
		private vlChangeWaKiParamsCollectionFactory()
		{

		}

		public static vlChangeWaKiParamsCollection Create(IslAppContext appContext, vlChangeWaKiParamsDataContext dataContext)
		{
			vlChangeWaKiParamsCollection tmpCol = new vlChangeWaKiParamsCollection();
			dataContext.AppContext = appContext;
			tmpCol.DataObjectContext = dataContext;

			FireAfterCreate(appContext, tmpCol);

			return tmpCol;
		}

		public static vlChangeWaKiParamsCollection Create(IslAppContext appContext)
		{
			// Builds a new vlChangeWaKiParamsDataContext on each call and hands it to the
			// two-argument Create.
			return Create(appContext, new vlChangeWaKiParamsDataContext());
		}
	}
}
