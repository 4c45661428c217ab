/*
 * Creates vlBalanceForwardParamsCollection objects by setting the app context on a data context,
 * attaching it to a new collection and calling FireAfterCreate before returning.
 */
using System;
using DalreTix.Base.Interfaces;
using DalreTix.Base.DataObjects;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects
{
	public class vlBalanceForwardParamsCollectionFactory : slDataObjectCollectionFactory
	{
		private vlBalanceForwardParamsCollectionFactory()
		{

		}

		public static vlBalanceForwardParamsCollection Create(IslAppContext appContext, vlBalanceForwardParamsDataContext dataContext)
		{
			vlBalanceForwardParamsCollection tmpCol = new vlBalanceForwardParamsCollection();
			dataContext.AppContext = appContext;
			tmpCol.DataObjectContext = dataContext;

			FireAfterCreate(appContext, tmpCol);

			return tmpCol;
		}

		public static vlBalanceForwardParamsCollection Create(IslAppContext appContext)
		{
			// A fresh vlBalanceForwardParamsDataContext is made on each call, so each returned
			// collection is given its own context object.
			return Create(appContext, new vlBalanceForwardParamsDataContext());
		}
	}
}
