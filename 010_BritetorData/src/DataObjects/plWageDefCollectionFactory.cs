/*
 * Creates plWageDefCollection objects by binding the app context to a data context, attaching it
 * to a new collection and calling FireAfterCreate before returning.
 */
using System;
using DalreTix.Base.Interfaces;
using DalreTix.Base.DataObjects;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects
{
	public class plWageDefCollectionFactory : slDataObjectCollectionFactory
	{
		private plWageDefCollectionFactory()
		{

		}

		public static plWageDefCollection Create(IslAppContext appContext, plWageDefDataContext dataContext)
		{
			plWageDefCollection tmpCol = new plWageDefCollection();
			dataContext.AppContext = appContext;
			tmpCol.DataObjectContext = dataContext;

			// Comes last, so it receives a collection whose data context is already set and bound
			// to appContext.
			FireAfterCreate(appContext, tmpCol);

			return tmpCol;
		}

		public static plWageDefCollection Create(IslAppContext appContext)
		{
			return Create(appContext, new plWageDefDataContext());
		}
	}
}
