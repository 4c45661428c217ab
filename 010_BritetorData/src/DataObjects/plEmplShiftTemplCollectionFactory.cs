/*
 * Builds plEmplShiftTemplCollection instances with a data context bound to the caller's
 * application context. The base factory's after-create notification is raised after wiring and
 * before the collection is returned.
 */
using DalreTix.Base.DataObjects;
using DalreTix.Base.Interfaces;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects
{
    public class plEmplShiftTemplCollectionFactory : slDataObjectCollectionFactory
	{
		private plEmplShiftTemplCollectionFactory()
		{ }

		/// <summary>
		/// The supplied dataContext is modified in place, since its AppContext is replaced by
		/// appContext, and it is then shared by reference with the returned collection.
		/// </summary>
		public static plEmplShiftTemplCollection Create(IslAppContext appContext, plEmplShiftTemplDataContext dataContext)
		{
			plEmplShiftTemplCollection result = new plEmplShiftTemplCollection();

			dataContext.AppContext = appContext;
			result.DataObjectContext = dataContext;

			FireAfterCreate(appContext, result);
			return result;
		}

        public static plEmplShiftTemplCollection Create(IslAppContext appContext)
		{
			return Create(appContext, new plEmplShiftTemplDataContext());
		}
	}

}//namespace Britetor.Data.DataObjects
