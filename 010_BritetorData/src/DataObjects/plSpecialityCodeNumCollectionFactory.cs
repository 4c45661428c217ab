/*
 * Creates plSpecialityCodeNumCollection objects. The two-argument Create wires the app context
 * into a data context, attaches it to a new collection and calls FireAfterCreate; the one-argument
 * form supplies a new data context.
 */
using System;
using DalreTix.Base.Interfaces;
using DalreTix.Base.DataObjects;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects
{
	public class plSpecialityCodeNumCollectionFactory : slDataObjectCollectionFactory
	{
		/// <summary>
		/// Private, so callers build collections through the static Create overloads rather than
		/// instantiating this class.
		/// </summary>
		private plSpecialityCodeNumCollectionFactory()
		{

		}

		public static plSpecialityCodeNumCollection Create(IslAppContext appContext, plSpecialityCodeNumDataContext dataContext)
		{
			plSpecialityCodeNumCollection tmpCol = new plSpecialityCodeNumCollection();
			dataContext.AppContext = appContext;
			tmpCol.DataObjectContext = dataContext;

			FireAfterCreate(appContext, tmpCol);

			return tmpCol;
		}

		public static plSpecialityCodeNumCollection Create(IslAppContext appContext)
		{
			return Create(appContext, new plSpecialityCodeNumDataContext());
		}
	}
}
