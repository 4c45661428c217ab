/*
 * Produces plEteapepCodesCollection instances bound to a data context that holds the caller's
 * application context. The base factory's after-create notification is raised after that binding.
 */
using DalreTix.Base.DataObjects;
using DalreTix.Base.Interfaces;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects
{
    public class plEteapepCodesCollectionFactory : slDataObjectCollectionFactory
	{
		private plEteapepCodesCollectionFactory()
		{ }

		public static plEteapepCodesCollection Create(IslAppContext appContext, plEteapepCodesDataContext dataContext)
		{
			plEteapepCodesCollection result = new plEteapepCodesCollection();

			dataContext.AppContext = appContext;
			result.DataObjectContext = dataContext;

			FireAfterCreate(appContext, result);
			return result;
		}

        /// <summary>
        /// Each call creates its own plEteapepCodesDataContext, so returned collections never share
        /// one.
        /// </summary>
        public static plEteapepCodesCollection Create(IslAppContext appContext)
		{
			return Create(appContext, new plEteapepCodesDataContext());
		}
	}

}//namespace Britetor.Data.DataObjects
