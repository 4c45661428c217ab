/*
 * Creates plUserPayrollRightCollection objects. The app context is set on a data context, that
 * context is assigned to a new collection, and FireAfterCreate is called before the collection is
 * returned.
 */
using System;
using DalreTix.Base.Interfaces;
using DalreTix.Base.DataObjects;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects
{
	public class plUserPayrollRightCollectionFactory : slDataObjectCollectionFactory
	{
		/// <summary>
		/// Private, leaving the static Create overloads as the only way to use this class.
		/// </summary>
		private plUserPayrollRightCollectionFactory()
		{

		}

		public static plUserPayrollRightCollection Create(IslAppContext appContext, plUserPayrollRightDataContext dataContext)
		{
			plUserPayrollRightCollection tmpCol = new plUserPayrollRightCollection();
			dataContext.AppContext = appContext;
			tmpCol.DataObjectContext = dataContext;

			FireAfterCreate(appContext, tmpCol);

			return tmpCol;
		}

		public static plUserPayrollRightCollection Create(IslAppContext appContext)
		{
			return Create(appContext, new plUserPayrollRightDataContext());
		}
	}
}
