/*
 * Produces plHeaderTeaxCollection objects wired to a data context holding the caller's application
 * context. The base factory's after-create notification is raised before the return.
 */
using DalreTix.Base.DataObjects;
using DalreTix.Base.Interfaces;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects
{
    public class plHeaderTeaxCollectionFactory : slDataObjectCollectionFactory
	{
		private plHeaderTeaxCollectionFactory()
		{ }

		public static plHeaderTeaxCollection Create(IslAppContext appContext, plHeaderTeaxDataContext dataContext)
		{
			plHeaderTeaxCollection result = new plHeaderTeaxCollection();

			dataContext.AppContext = appContext;
			result.DataObjectContext = dataContext;

			FireAfterCreate(appContext, result);
			return result;
		}

        /// <summary>
        /// Overload for callers without a context; a new plHeaderTeaxDataContext is passed on to
        /// the full Create.
        /// </summary>
        public static plHeaderTeaxCollection Create(IslAppContext appContext)
		{
			return Create(appContext, new plHeaderTeaxDataContext());
		}
	}

}//namespace Britetor.Data.DataObjects
