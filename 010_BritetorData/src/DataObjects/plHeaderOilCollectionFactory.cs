/*
 * Produces plHeaderOilCollection instances bound to a data context that holds the caller's
 * application context. The base factory's after-create notification is raised after that binding.
 */
using DalreTix.Base.DataObjects;
using DalreTix.Base.Interfaces;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects
{
    public class plHeaderOilCollectionFactory : slDataObjectCollectionFactory
	{
		private plHeaderOilCollectionFactory()
		{ }

		public static plHeaderOilCollection Create(IslAppContext appContext, plHeaderOilDataContext dataContext)
		{
			plHeaderOilCollection result = new plHeaderOilCollection();

			dataContext.AppContext = appContext;
			result.DataObjectContext = dataContext;

			FireAfterCreate(appContext, result);
			return result;
		}

        /// <summary>
        /// Each call supplies a new plHeaderOilDataContext and forwards it with appContext to the
        /// full Create.
        /// </summary>
        public static plHeaderOilCollection Create(IslAppContext appContext)
		{
			return Create(appContext, new plHeaderOilDataContext());
		}
	}

}//namespace Britetor.Data.DataObjects
