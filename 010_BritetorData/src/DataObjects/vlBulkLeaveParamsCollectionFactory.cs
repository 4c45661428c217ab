/*
 * Creates vlBulkLeaveParamsCollection objects by binding the app context to a data context,
 * attaching it to a new collection and calling FireAfterCreate before returning.
 */
using System;
using DalreTix.Base.Interfaces;
using DalreTix.Base.DataObjects;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects
{
	public class vlBulkLeaveParamsCollectionFactory : slDataObjectCollectionFactory
	{
		private vlBulkLeaveParamsCollectionFactory()
		{

		}

		public static vlBulkLeaveParamsCollection Create(IslAppContext appContext, vlBulkLeaveParamsDataContext dataContext)
		{
			vlBulkLeaveParamsCollection tmpCol = new vlBulkLeaveParamsCollection();
			// The caller's dataContext is changed in place: its AppContext is overwritten with
			// appContext.
			dataContext.AppContext = appContext;
			tmpCol.DataObjectContext = dataContext;

			FireAfterCreate(appContext, tmpCol);

			return tmpCol;
		}

		public static vlBulkLeaveParamsCollection Create(IslAppContext appContext)
		{
			return Create(appContext, new vlBulkLeaveParamsDataContext());
		}
	}
}
