/*
 * Creates plTeayfeDataCollection objects. Create stores the app context on a data context,
 * attaches the context to a new collection, then calls FireAfterCreate and returns the collection.
 */
using System;
using DalreTix.Base.Interfaces;
using DalreTix.Base.DataObjects;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects
{
	public class plTeayfeDataCollectionFactory : slDataObjectCollectionFactory
	{
		private plTeayfeDataCollectionFactory()
		{

		}

		public static plTeayfeDataCollection Create(IslAppContext appContext, plTeayfeDataDataContext dataContext)
		{
			plTeayfeDataCollection tmpCol = new plTeayfeDataCollection();
			// Set before the context is attached to the collection; a null dataContext throws
			// NullReferenceException here.
			dataContext.AppContext = appContext;
			tmpCol.DataObjectContext = dataContext;

			FireAfterCreate(appContext, tmpCol);

			return tmpCol;
		}

		public static plTeayfeDataCollection Create(IslAppContext appContext)
		{
			return Create(appContext, new plTeayfeDataDataContext());
		}
	}
}
