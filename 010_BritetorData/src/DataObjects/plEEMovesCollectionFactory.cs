/*
 * Builds plEEMovesCollection objects by attaching a data context that carries the caller's
 * application context. The base factory's after-create notification is raised once the collection
 * is wired.
 */
using DalreTix.Base.DataObjects;
using DalreTix.Base.Interfaces;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects
{
    public class plEEMovesCollectionFactory : slDataObjectCollectionFactory
	{
		private plEEMovesCollectionFactory()
		{ }

		/// <summary>
		/// Any AppContext already set on the passed dataContext is overwritten, and a null
		/// dataContext throws before a collection is returned.
		/// </summary>
		public static plEEMovesCollection Create(IslAppContext appContext, plEEMovesDataContext dataContext)
		{
			plEEMovesCollection result = new plEEMovesCollection();

			dataContext.AppContext = appContext;
			result.DataObjectContext = dataContext;

			FireAfterCreate(appContext, result);
			return result;
		}

        public static plEEMovesCollection Create(IslAppContext appContext)
		{
			return Create(appContext, new plEEMovesDataContext());
		}
	}

}//namespace Britetor.Data.DataObjects
