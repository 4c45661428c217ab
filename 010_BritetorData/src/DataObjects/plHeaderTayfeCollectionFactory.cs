/*
 * Creates plHeaderTayfeCollection instances whose data context carries the given application
 * context. The base factory's after-create notification runs once the collection is wired.
 */
using DalreTix.Base.DataObjects;
using DalreTix.Base.Interfaces;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects
{
    public class plHeaderTayfeCollectionFactory : slDataObjectCollectionFactory
	{
		private plHeaderTayfeCollectionFactory()
		{ }

		public static plHeaderTayfeCollection Create(IslAppContext appContext, plHeaderTayfeDataContext dataContext)
		{
			plHeaderTayfeCollection result = new plHeaderTayfeCollection();

			dataContext.AppContext = appContext;
			result.DataObjectContext = dataContext;

			FireAfterCreate(appContext, result);
			return result;
		}

        /// <summary>
        /// Shortcut that builds a fresh plHeaderTayfeDataContext so each returned collection has
        /// its own context.
        /// </summary>
        public static plHeaderTayfeCollection Create(IslAppContext appContext)
		{
			return Create(appContext, new plHeaderTayfeDataContext());
		}
	}

}//namespace Britetor.Data.DataObjects
