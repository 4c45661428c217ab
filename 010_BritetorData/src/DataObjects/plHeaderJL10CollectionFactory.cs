/*
 * Creates plHeaderJL10Collection objects by storing the application context on a data context and
 * attaching it to a new collection. The base factory's after-create notification then runs.
 */
using DalreTix.Base.DataObjects;
using DalreTix.Base.Interfaces;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects
{
    public class plHeaderJL10CollectionFactory : slDataObjectCollectionFactory
	{
		private plHeaderJL10CollectionFactory()
		{ }

		public static plHeaderJL10Collection Create(IslAppContext appContext, plHeaderJL10DataContext dataContext)
		{
			plHeaderJL10Collection result = new plHeaderJL10Collection();

			dataContext.AppContext = appContext;
			result.DataObjectContext = dataContext;

			FireAfterCreate(appContext, result);
			return result;
		}

        /// <summary>
        /// Convenience overload: a fresh plHeaderJL10DataContext is created and handed to the
        /// two-argument Create.
        /// </summary>
        public static plHeaderJL10Collection Create(IslAppContext appContext)
		{
			return Create(appContext, new plHeaderJL10DataContext());
		}
	}

}//namespace Britetor.Data.DataObjects
