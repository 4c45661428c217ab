/*
 * Creates vlExportE8ParamsCollection objects by binding the app context to a data context,
 * attaching it to a new collection and calling FireAfterCreate before the collection is returned.
 */
using System;
using DalreTix.Base.Interfaces;
using DalreTix.Base.DataObjects;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects
{
	public class vlExportE8ParamsCollectionFactory : slDataObjectCollectionFactory
	{
		private vlExportE8ParamsCollectionFactory()
		{

		}

		public static vlExportE8ParamsCollection Create(IslAppContext appContext, vlExportE8ParamsDataContext dataContext)
		{
			vlExportE8ParamsCollection tmpCol = new vlExportE8ParamsCollection();
			dataContext.AppContext = appContext;
			tmpCol.DataObjectContext = dataContext;

			FireAfterCreate(appContext, tmpCol);

			return tmpCol;
		}

		public static vlExportE8ParamsCollection Create(IslAppContext appContext)
		{
			// Makes a fresh vlExportE8ParamsDataContext on each call and defers to the
			// two-argument Create.
			return Create(appContext, new vlExportE8ParamsDataContext());
		}
	}
}
