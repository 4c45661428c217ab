/*
 * Builds plInsuranceClassCollection objects whose data context carries the caller's application
 * context. The base factory's after-create notification is raised once the context is attached to
 * the collection.
 */
using DalreTix.Base.DataObjects;
using DalreTix.Base.Interfaces;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects
{
    public class plInsuranceClassCollectionFactory : slDataObjectCollectionFactory
	{
		private plInsuranceClassCollectionFactory()
		{ }

		/// <summary>
		/// Overwrites any AppContext already on dataContext; a null dataContext throws on the first
		/// assignment, before any notification is raised.
		/// </summary>
		public static plInsuranceClassCollection Create(IslAppContext appContext, plInsuranceClassDataContext dataContext)
		{
			plInsuranceClassCollection result = new plInsuranceClassCollection();

			dataContext.AppContext = appContext;
			result.DataObjectContext = dataContext;

			FireAfterCreate(appContext, result);
			return result;
		}

        public static plInsuranceClassCollection Create(IslAppContext appContext)
		{
			return Create(appContext, new plInsuranceClassDataContext());
		}
	}

}//namespace Britetor.Data.DataObjects
