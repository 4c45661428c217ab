/*
 * Creates vlFielDefAppEntityCollection objects. Create binds the app context to a data context,
 * attaches it to a new collection and calls FireAfterCreate before returning the collection.
 */
using System;
using DalreTix.Base.Interfaces;
using DalreTix.Base.DataObjects;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects
{
	public class vlFielDefAppEntityCollectionFactory : slDataObjectCollectionFactory
	{
		private vlFielDefAppEntityCollectionFactory()
		{

		}

		public static vlFielDefAppEntityCollection Create(IslAppContext appContext, vlFielDefAppEntityDataContext dataContext)
		{
			vlFielDefAppEntityCollection tmpCol = new vlFielDefAppEntityCollection();
			dataContext.AppContext = appContext;
			tmpCol.DataObjectContext = dataContext;

			// Called only once the collection's data context is set and bound to appContext.
			FireAfterCreate(appContext, tmpCol);

			return tmpCol;
		}

		public static vlFielDefAppEntityCollection Create(IslAppContext appContext)
		{
			return Create(appContext, new vlFielDefAppEntityDataContext());
		}
	}
}
