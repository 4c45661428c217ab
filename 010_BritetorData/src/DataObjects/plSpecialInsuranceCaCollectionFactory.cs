/*
 * Creates plSpecialInsuranceCaCollection objects by binding the app context to a data context,
 * either supplied by the caller or freshly built, attaching it to a new collection and calling
 * FireAfterCreate last.
 */
using System;
using DalreTix.Base.Interfaces;
using DalreTix.Base.DataObjects;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects
{
	public class plSpecialInsuranceCaCollectionFactory : slDataObjectCollectionFactory
	{
		private plSpecialInsuranceCaCollectionFactory()
		{

		}

		public static plSpecialInsuranceCaCollection Create(IslAppContext appContext, plSpecialInsuranceCaDataContext dataContext)
		{
			plSpecialInsuranceCaCollection tmpCol = new plSpecialInsuranceCaCollection();
			// The caller's dataContext object is changed here: its AppContext is overwritten with
			// appContext, even if it already held another one.
			dataContext.AppContext = appContext;
			tmpCol.DataObjectContext = dataContext;

			FireAfterCreate(appContext, tmpCol);

			return tmpCol;
		}

		public static plSpecialInsuranceCaCollection Create(IslAppContext appContext)
		{
			return Create(appContext, new plSpecialInsuranceCaDataContext());
		}
	}
}
