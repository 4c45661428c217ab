/*
 * Creates vlExportTEAXCollection objects. The app context goes onto a data context, that context
 * goes onto a new collection, and FireAfterCreate runs before return.
 */
using System;
using DalreTix.Base.Interfaces;
using DalreTix.Base.DataObjects;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects
{
	public class vlExportTEAXCollectionFactory : slDataObjectCollectionFactory
	{
		/// <summary>
		/// Private, leaving the static Create overloads as the only entry points.
		/// </summary>
		private vlExportTEAXCollectionFactory()
		{

		}

		public static vlExportTEAXCollection Create(IslAppContext appContext, vlExportTEAXDataContext dataContext)
		{
			vlExportTEAXCollection tmpCol = new vlExportTEAXCollection();
			dataContext.AppContext = appContext;
			tmpCol.DataObjectContext = dataContext;

			FireAfterCreate(appContext, tmpCol);

			return tmpCol;
		}

		public static vlExportTEAXCollection Create(IslAppContext appContext)
		{
			return Create(appContext, new vlExportTEAXDataContext());
		}
	}
}
