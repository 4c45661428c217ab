/*
 * Builds plFieldDefCopyCollection instances wired to a data context that carries the caller's
 * application context. The base factory's after-create notification runs once the wiring is
 * complete.
 */
using DalreTix.Base.DataObjects;
using DalreTix.Base.Interfaces;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects
{
    public class plFieldDefCopyCollectionFactory : slDataObjectCollectionFactory
	{
		private plFieldDefCopyCollectionFactory()
		{ }

		/// <summary>
		/// The passed dataContext is changed in place and then shared by reference with the
		/// returned collection, not copied.
		/// </summary>
		public static plFieldDefCopyCollection Create(IslAppContext appContext, plFieldDefCopyDataContext dataContext)
		{
			plFieldDefCopyCollection result = new plFieldDefCopyCollection();

			dataContext.AppContext = appContext;
			result.DataObjectContext = dataContext;

			FireAfterCreate(appContext, result);
			return result;
		}

        public static plFieldDefCopyCollection Create(IslAppContext appContext)
		{
			return Create(appContext, new plFieldDefCopyDataContext());
		}
	}

}//namespace Britetor.Data.DataObjects
