/*
 * Builds plHeaderInsurCollection instances whose data context carries the given application
 * context. The base factory's after-create notification fires only after the context is attached.
 */
using DalreTix.Base.DataObjects;
using DalreTix.Base.Interfaces;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects
{
    public class plHeaderInsurCollectionFactory : slDataObjectCollectionFactory
	{
		private plHeaderInsurCollectionFactory()
		{ }

		/// <summary>
		/// The supplied dataContext is mutated in place, since its AppContext is overwritten, and
		/// it is then held by reference by the returned collection.
		/// </summary>
		public static plHeaderInsurCollection Create(IslAppContext appContext, plHeaderInsurDataContext dataContext)
		{
			plHeaderInsurCollection result = new plHeaderInsurCollection();

			dataContext.AppContext = appContext;
			result.DataObjectContext = dataContext;

			FireAfterCreate(appContext, result);
			return result;
		}

        public static plHeaderInsurCollection Create(IslAppContext appContext)
		{
			return Create(appContext, new plHeaderInsurDataContext());
		}
	}

}//namespace Britetor.Data.DataObjects
