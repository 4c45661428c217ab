/*
 * Creates plSetOfRulesCollection objects. The one-argument Create supplies a new
 * plSetOfRulesDataContext and defers to the two-argument overload, which wires the contexts and
 * calls FireAfterCreate.
 */
using System;
using DalreTix.Base.Interfaces;
using DalreTix.Base.DataObjects;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects
{
	public class plSetOfRulesCollectionFactory : slDataObjectCollectionFactory
	{
		private plSetOfRulesCollectionFactory()
		{

		}

		public static plSetOfRulesCollection Create(IslAppContext appContext, plSetOfRulesDataContext dataContext)
		{
			plSetOfRulesCollection tmpCol = new plSetOfRulesCollection();
			dataContext.AppContext = appContext;
			tmpCol.DataObjectContext = dataContext;

			// Runs only after the data context is attached, so the collection passed here already
			// carries its DataObjectContext.
			FireAfterCreate(appContext, tmpCol);

			return tmpCol;
		}

		public static plSetOfRulesCollection Create(IslAppContext appContext)
		{
			return Create(appContext, new plSetOfRulesDataContext());
		}
	}
}
