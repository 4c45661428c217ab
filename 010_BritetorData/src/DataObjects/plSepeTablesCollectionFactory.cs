/*
 * Creates plSepeTablesCollection objects by binding the app context to a data context, attaching
 * it to a new collection and calling FireAfterCreate before the collection is returned.
 */
using System;
using DalreTix.Base.Interfaces;
using DalreTix.Base.DataObjects;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects
{
	public class plSepeTablesCollectionFactory : slDataObjectCollectionFactory
	{
		private plSepeTablesCollectionFactory()
		{

		}

		public static plSepeTablesCollection Create(IslAppContext appContext, plSepeTablesDataContext dataContext)
		{
			plSepeTablesCollection tmpCol = new plSepeTablesCollection();
			// A null dataContext throws NullReferenceException here, so no collection is returned
			// and FireAfterCreate is never reached.
			dataContext.AppContext = appContext;
			tmpCol.DataObjectContext = dataContext;

			FireAfterCreate(appContext, tmpCol);

			return tmpCol;
		}

		public static plSepeTablesCollection Create(IslAppContext appContext)
		{
			return Create(appContext, new plSepeTablesDataContext());
		}
	}
}
