/*
 * Builds plHeaderTeayfeCollection instances by attaching a data context that carries the given
 * application context. The base factory's after-create notification fires after that wiring.
 */
using DalreTix.Base.DataObjects;
using DalreTix.Base.Interfaces;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects
{
    public class plHeaderTeayfeCollectionFactory : slDataObjectCollectionFactory
	{
		private plHeaderTeayfeCollectionFactory()
		{ }

		/// <summary>
		/// The passed dataContext is modified in place and then shared by reference with the
		/// collection, not copied.
		/// </summary>
		public static plHeaderTeayfeCollection Create(IslAppContext appContext, plHeaderTeayfeDataContext dataContext)
		{
			plHeaderTeayfeCollection result = new plHeaderTeayfeCollection();

			dataContext.AppContext = appContext;
			result.DataObjectContext = dataContext;

			FireAfterCreate(appContext, result);
			return result;
		}

        public static plHeaderTeayfeCollection Create(IslAppContext appContext)
		{
			return Create(appContext, new plHeaderTeayfeDataContext());
		}
	}

}//namespace Britetor.Data.DataObjects
