/*
 * Creates plTsmedeDataCollection objects by wiring the app context into a data context, attaching
 * it to a new collection and calling FireAfterCreate before the collection is returned.
 */
using System;
using DalreTix.Base.Interfaces;
using DalreTix.Base.DataObjects;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects
{
	public class plTsmedeDataCollectionFactory : slDataObjectCollectionFactory
	{
		private plTsmedeDataCollectionFactory()
		{

		}

		public static plTsmedeDataCollection Create(IslAppContext appContext, plTsmedeDataDataContext dataContext)
		{
			plTsmedeDataCollection tmpCol = new plTsmedeDataCollection();
			dataContext.AppContext = appContext;
			tmpCol.DataObjectContext = dataContext;

			FireAfterCreate(appContext, tmpCol);

			return tmpCol;
		}

		public static plTsmedeDataCollection Create(IslAppContext appContext)
		{
			// Supplies a fresh plTsmedeDataDataContext on each call and passes it to the
			// two-argument Create, which does all the wiring.
			return Create(appContext, new plTsmedeDataDataContext());
		}
	}
}
