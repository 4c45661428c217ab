/*
 * Creates vlExportTEAYFECollection objects by setting the app context on a data context, attaching
 * it to a new collection and calling FireAfterCreate before returning.
 */
using System;
using DalreTix.Base.Interfaces;
using DalreTix.Base.DataObjects;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects
{
	public class vlExportTEAYFECollectionFactory : slDataObjectCollectionFactory
	{
		private vlExportTEAYFECollectionFactory()
		{

		}

		public static vlExportTEAYFECollection Create(IslAppContext appContext, vlExportTEAYFEDataContext dataContext)
		{
			vlExportTEAYFECollection tmpCol = new vlExportTEAYFECollection();
			// The passed dataContext is modified in place; its AppContext is replaced by
			// appContext before it is attached.
			dataContext.AppContext = appContext;
			tmpCol.DataObjectContext = dataContext;

			FireAfterCreate(appContext, tmpCol);

			return tmpCol;
		}

		public static vlExportTEAYFECollection Create(IslAppContext appContext)
		{
			return Create(appContext, new vlExportTEAYFEDataContext());
		}
	}
}
