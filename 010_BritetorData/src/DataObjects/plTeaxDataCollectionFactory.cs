/*
 * Creates plTeaxDataCollection objects by setting the app context on a data context, attaching it
 * to a new collection and calling FireAfterCreate before returning the collection.
 */
using System;
using DalreTix.Base.Interfaces;
using DalreTix.Base.DataObjects;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects
{
	public class plTeaxDataCollectionFactory : slDataObjectCollectionFactory
	{
		private plTeaxDataCollectionFactory()
		{

		}

		public static plTeaxDataCollection Create(IslAppContext appContext, plTeaxDataDataContext dataContext)
		{
			plTeaxDataCollection tmpCol = new plTeaxDataCollection();
			dataContext.AppContext = appContext;
			tmpCol.DataObjectContext = dataContext;

			// Called after both assignments, so it sees a collection whose data context already
			// holds appContext.
			FireAfterCreate(appContext, tmpCol);

			return tmpCol;
		}

		public static plTeaxDataCollection Create(IslAppContext appContext)
		{
			return Create(appContext, new plTeaxDataDataContext());
		}
	}
}
