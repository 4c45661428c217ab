/*
 * Creates vlExportE4ParamsCollection objects. Create stores the app context on a data context,
 * attaches it to a new collection, then calls FireAfterCreate and returns.
 */
using System;
using DalreTix.Base.Interfaces;
using DalreTix.Base.DataObjects;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects
{
	public class vlExportE4ParamsCollectionFactory : slDataObjectCollectionFactory
	{
		private vlExportE4ParamsCollectionFactory()
		{

		}

		public static vlExportE4ParamsCollection Create(IslAppContext appContext, vlExportE4ParamsDataContext dataContext)
		{
			vlExportE4ParamsCollection tmpCol = new vlExportE4ParamsCollection();
			dataContext.AppContext = appContext;
			tmpCol.DataObjectContext = dataContext;

			// The last step before return, so it receives the collection with its data context
			// already set.
			FireAfterCreate(appContext, tmpCol);

			return tmpCol;
		}

		public static vlExportE4ParamsCollection Create(IslAppContext appContext)
		{
			return Create(appContext, new vlExportE4ParamsDataContext());
		}
	}
}
