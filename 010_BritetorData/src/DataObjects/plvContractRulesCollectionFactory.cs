/*
 * Creates plvContractRulesCollection objects. The app context is bound to a data context, the
 * context is attached to a new collection, and FireAfterCreate is called before return.
 */
using System;
using DalreTix.Base.Interfaces;
using DalreTix.Base.DataObjects;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects
{
	public class plvContractRulesCollectionFactory : slDataObjectCollectionFactory
	{
		/// <summary>
		/// Private, so the class is reached only through its static Create methods.
		/// </summary>
		private plvContractRulesCollectionFactory()
		{

		}

		public static plvContractRulesCollection Create(IslAppContext appContext, plvContractRulesDataContext dataContext)
		{
			plvContractRulesCollection tmpCol = new plvContractRulesCollection();
			dataContext.AppContext = appContext;
			tmpCol.DataObjectContext = dataContext;

			FireAfterCreate(appContext, tmpCol);

			return tmpCol;
		}

		public static plvContractRulesCollection Create(IslAppContext appContext)
		{
			return Create(appContext, new plvContractRulesDataContext());
		}
	}
}
