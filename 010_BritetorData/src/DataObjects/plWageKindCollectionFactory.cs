/*
 * Creates plWageKindCollection objects. Create stores the app context on a data context, attaches
 * it to a new collection, then calls FireAfterCreate.
 */
using System;
using DalreTix.Base.Interfaces;
using DalreTix.Base.DataObjects;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects
{
	public class plWageKindCollectionFactory : slDataObjectCollectionFactory
	{
		private plWageKindCollectionFactory()
		{

		}

		public static plWageKindCollection Create(IslAppContext appContext, plWageKindDataContext dataContext)
		{
			plWageKindCollection tmpCol = new plWageKindCollection();
			// A passed-in dataContext is modified in place, with its AppContext replaced by
			// appContext.
			dataContext.AppContext = appContext;
			tmpCol.DataObjectContext = dataContext;

			FireAfterCreate(appContext, tmpCol);

			return tmpCol;
		}

		public static plWageKindCollection Create(IslAppContext appContext)
		{
			return Create(appContext, new plWageKindDataContext());
		}
	}
}
