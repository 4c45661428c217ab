/*
 * Creates plSocialInsInstCollection objects. Create sets the app context on a data context,
 * assigns that context to a new collection, and then calls FireAfterCreate with both before
 * returning the collection.
 */
using System;
using DalreTix.Base.Interfaces;
using DalreTix.Base.DataObjects;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects
{
	public class plSocialInsInstCollectionFactory : slDataObjectCollectionFactory
	{
		private plSocialInsInstCollectionFactory()
		{

		}

		public static plSocialInsInstCollection Create(IslAppContext appContext, plSocialInsInstDataContext dataContext)
		{
			plSocialInsInstCollection tmpCol = new plSocialInsInstCollection();
			dataContext.AppContext = appContext;
			tmpCol.DataObjectContext = dataContext;

			FireAfterCreate(appContext, tmpCol);

			return tmpCol;
		}

		public static plSocialInsInstCollection Create(IslAppContext appContext)
		{
			// A new data context is built on each call, so collections made through this overload
			// never share one.
			return Create(appContext, new plSocialInsInstDataContext());
		}
	}
}
