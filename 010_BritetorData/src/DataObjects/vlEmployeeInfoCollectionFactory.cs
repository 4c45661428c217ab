/*
 * Creates vlEmployeeInfoCollection objects. The app context is set on a data context, that context
 * is attached to a new collection, and FireAfterCreate is called before the collection is
 * returned.
 */
using System;
using DalreTix.Base.Interfaces;
using DalreTix.Base.DataObjects;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects
{
	public class vlEmployeeInfoCollectionFactory : slDataObjectCollectionFactory
	{
		/// <summary>
		/// Private, so the class is used only through its static Create methods.
		/// </summary>
		private vlEmployeeInfoCollectionFactory()
		{

		}

		public static vlEmployeeInfoCollection Create(IslAppContext appContext, vlEmployeeInfoDataContext dataContext)
		{
			vlEmployeeInfoCollection tmpCol = new vlEmployeeInfoCollection();
			dataContext.AppContext = appContext;
			tmpCol.DataObjectContext = dataContext;

			FireAfterCreate(appContext, tmpCol);

			return tmpCol;
		}

		public static vlEmployeeInfoCollection Create(IslAppContext appContext)
		{
			return Create(appContext, new vlEmployeeInfoDataContext());
		}
	}
}
