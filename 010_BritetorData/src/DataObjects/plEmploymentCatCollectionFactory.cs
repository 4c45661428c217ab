/*
 * Produces plEmploymentCatCollection instances wired to a data context that carries the caller's
 * application context. The base factory's after-create notification is raised once that wiring is
 * done.
 */
using DalreTix.Base.DataObjects;
using DalreTix.Base.Interfaces;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects
{
    public class plEmploymentCatCollectionFactory : slDataObjectCollectionFactory
	{
		private plEmploymentCatCollectionFactory()
		{ }

		public static plEmploymentCatCollection Create(IslAppContext appContext, plEmploymentCatDataContext dataContext)
		{
			plEmploymentCatCollection result = new plEmploymentCatCollection();

			dataContext.AppContext = appContext;
			result.DataObjectContext = dataContext;

			FireAfterCreate(appContext, result);
			return result;
		}

        /// <summary>
        /// Convenience overload: a new plEmploymentCatDataContext is created here and handed to the
        /// full Create.
        /// </summary>
        public static plEmploymentCatCollection Create(IslAppContext appContext)
		{
			return Create(appContext, new plEmploymentCatDataContext());
		}
	}

}//namespace Britetor.Data.DataObjects
