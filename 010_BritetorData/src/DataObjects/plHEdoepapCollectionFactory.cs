/*
 * Creates plHEdoepapCollection instances: the application context is written onto the data
 * context, which is then attached to a new collection, and the base factory's after-create
 * notification follows.
 */
using DalreTix.Base.DataObjects;
using DalreTix.Base.Interfaces;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects
{
    public class plHEdoepapCollectionFactory : slDataObjectCollectionFactory
	{
		private plHEdoepapCollectionFactory()
		{ }

		public static plHEdoepapCollection Create(IslAppContext appContext, plHEdoepapDataContext dataContext)
		{
			plHEdoepapCollection result = new plHEdoepapCollection();

			dataContext.AppContext = appContext;
			result.DataObjectContext = dataContext;

			FireAfterCreate(appContext, result);
			return result;
		}

        /// <summary>
        /// Shortcut overload that creates a plHEdoepapDataContext and delegates to the full Create.
        /// </summary>
        public static plHEdoepapCollection Create(IslAppContext appContext)
		{
			return Create(appContext, new plHEdoepapDataContext());
		}
	}

}//namespace Britetor.Data.DataObjects
