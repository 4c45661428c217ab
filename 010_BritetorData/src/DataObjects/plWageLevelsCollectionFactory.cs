/*
 * Creates plWageLevelsCollection objects by setting the app context on a data context, attaching
 * it to a new collection and calling FireAfterCreate before the collection is returned.
 */
using System;
using DalreTix.Base.Interfaces;
using DalreTix.Base.DataObjects;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects
{
	public class plWageLevelsCollectionFactory : slDataObjectCollectionFactory
	{
		private plWageLevelsCollectionFactory()
		{

		}

		public static plWageLevelsCollection Create(IslAppContext appContext, plWageLevelsDataContext dataContext)
		{
			plWageLevelsCollection tmpCol = new plWageLevelsCollection();
			dataContext.AppContext = appContext;
			tmpCol.DataObjectContext = dataContext;

			FireAfterCreate(appContext, tmpCol);

			return tmpCol;
		}

		public static plWageLevelsCollection Create(IslAppContext appContext)
		{
			// Builds a new plWageLevelsDataContext on each call and defers to the two-argument
			// Create for the wiring.
			return Create(appContext, new plWageLevelsDataContext());
		}
	}
}
