/*
 * Creates vlBankExpPayEventCollection objects. Create binds the app context to a data context,
 * attaches it to a new collection, calls FireAfterCreate and returns the collection.
 */
using System;
using DalreTix.Base.Interfaces;
using DalreTix.Base.DataObjects;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects
{
	public class vlBankExpPayEventCollectionFactory : slDataObjectCollectionFactory
	{
		/// <summary>
		/// Private, so the class is used only through its static Create overloads.
		/// </summary>
		private vlBankExpPayEventCollectionFactory()
		{

		}

		public static vlBankExpPayEventCollection Create(IslAppContext appContext, vlBankExpPayEventDataContext dataContext)
		{
			vlBankExpPayEventCollection tmpCol = new vlBankExpPayEventCollection();
			dataContext.AppContext = appContext;
			tmpCol.DataObjectContext = dataContext;

			FireAfterCreate(appContext, tmpCol);

			return tmpCol;
		}

		public static vlBankExpPayEventCollection Create(IslAppContext appContext)
		{
			return Create(appContext, new vlBankExpPayEventDataContext());
		}
	}
}
