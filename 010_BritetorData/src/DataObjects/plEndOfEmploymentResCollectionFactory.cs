/*
 * Builds plEndOfEmploymentResCollection objects whose data context carries the given application
 * context. The after-create notification from the base factory fires once the collection and
 * context are connected.
 */
using DalreTix.Base.DataObjects;
using DalreTix.Base.Interfaces;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects
{
    public class plEndOfEmploymentResCollectionFactory : slDataObjectCollectionFactory
	{
		private plEndOfEmploymentResCollectionFactory()
		{ }

		/// <summary>
		/// Overwrites any AppContext already on dataContext; a null dataContext throws on the first
		/// assignment, before any notification is raised.
		/// </summary>
		public static plEndOfEmploymentResCollection Create(IslAppContext appContext, plEndOfEmploymentResDataContext dataContext)
		{
			plEndOfEmploymentResCollection result = new plEndOfEmploymentResCollection();

			dataContext.AppContext = appContext;
			result.DataObjectContext = dataContext;

			FireAfterCreate(appContext, result);
			return result;
		}

        public static plEndOfEmploymentResCollection Create(IslAppContext appContext)
		{
			return Create(appContext, new plEndOfEmploymentResDataContext());
		}
	}

}//namespace Britetor.Data.DataObjects
