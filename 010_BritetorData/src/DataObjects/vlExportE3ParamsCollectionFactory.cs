/*
 * Creates vlExportE3ParamsCollection objects by binding the app context to a data context,
 * attaching it to a new collection and calling FireAfterCreate before returning.
 */
using System;
using DalreTix.Base.Interfaces;
using DalreTix.Base.DataObjects;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects
{
	public class vlExportE3ParamsCollectionFactory : slDataObjectCollectionFactory
	{
		private vlExportE3ParamsCollectionFactory()
		{

		}

		public static vlExportE3ParamsCollection Create(IslAppContext appContext, vlExportE3ParamsDataContext dataContext)
		{
			vlExportE3ParamsCollection tmpCol = new vlExportE3ParamsCollection();
			// A null dataContext throws NullReferenceException here, so FireAfterCreate is never
			// reached.
			dataContext.AppContext = appContext;
			tmpCol.DataObjectContext = dataContext;

			FireAfterCreate(appContext, tmpCol);

			return tmpCol;
		}

		public static vlExportE3ParamsCollection Create(IslAppContext appContext)
		{
			return Create(appContext, new vlExportE3ParamsDataContext());
		}
	}
}
