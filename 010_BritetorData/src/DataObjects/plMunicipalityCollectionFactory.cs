/*
 * Builds plMunicipalityCollection instances by attaching a data context that carries the caller's
 * application context. The base factory's after-create notification is raised before the
 * collection is returned.
 */
using DalreTix.Base.DataObjects;
using DalreTix.Base.Interfaces;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects
{
    public class plMunicipalityCollectionFactory : slDataObjectCollectionFactory
	{
		private plMunicipalityCollectionFactory()
		{ }

		/// <summary>
		/// The supplied dataContext is changed in place and shared by reference with the returned
		/// collection, so later edits to it affect that collection.
		/// </summary>
		public static plMunicipalityCollection Create(IslAppContext appContext, plMunicipalityDataContext dataContext)
		{
			plMunicipalityCollection result = new plMunicipalityCollection();

			dataContext.AppContext = appContext;
			result.DataObjectContext = dataContext;

			FireAfterCreate(appContext, result);
			return result;
		}

        public static plMunicipalityCollection Create(IslAppContext appContext)
		{
			return Create(appContext, new plMunicipalityDataContext());
		}
	}

}//namespace Britetor.Data.DataObjects
