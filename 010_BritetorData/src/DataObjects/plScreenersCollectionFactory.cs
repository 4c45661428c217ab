/*
 * Creates plScreenersCollection objects. The app context is stored on a data context, that context
 * is attached to a new collection, and FireAfterCreate runs on the finished collection before it
 * is returned.
 */
using System;
using DalreTix.Base.Interfaces;
using DalreTix.Base.DataObjects;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects
{
	public class plScreenersCollectionFactory : slDataObjectCollectionFactory
	{
		/// <summary>
		/// Private, so the class is never instantiated and is used only through its static Create
		/// overloads.
		/// </summary>
		private plScreenersCollectionFactory()
		{

		}

		public static plScreenersCollection Create(IslAppContext appContext, plScreenersDataContext dataContext)
		{
			plScreenersCollection tmpCol = new plScreenersCollection();
			dataContext.AppContext = appContext;
			tmpCol.DataObjectContext = dataContext;

			FireAfterCreate(appContext, tmpCol);

			return tmpCol;
		}

		public static plScreenersCollection Create(IslAppContext appContext)
		{
			return Create(appContext, new plScreenersDataContext());
		}
	}
}
