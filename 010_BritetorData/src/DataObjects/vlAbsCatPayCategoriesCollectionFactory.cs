/*
 * Creates vlAbsCatPayCategoriesCollection objects by binding the app context to a data context,
 * attaching it to a new collection and calling FireAfterCreate before the collection is returned.
 */
using System;
using DalreTix.Base.Interfaces;
using DalreTix.Base.DataObjects;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects
{
	public class vlAbsCatPayCategoriesCollectionFactory : slDataObjectCollectionFactory
	{
		private vlAbsCatPayCategoriesCollectionFactory()
		{

		}

		public static vlAbsCatPayCategoriesCollection Create(IslAppContext appContext, vlAbsCatPayCategoriesDataContext dataContext)
		{
			vlAbsCatPayCategoriesCollection tmpCol = new vlAbsCatPayCategoriesCollection();
			// A null dataContext throws NullReferenceException here, before any collection leaves
			// the method.
			dataContext.AppContext = appContext;
			tmpCol.DataObjectContext = dataContext;

			FireAfterCreate(appContext, tmpCol);

			return tmpCol;
		}

		public static vlAbsCatPayCategoriesCollection Create(IslAppContext appContext)
		{
			return Create(appContext, new vlAbsCatPayCategoriesDataContext());
		}
	}
}
