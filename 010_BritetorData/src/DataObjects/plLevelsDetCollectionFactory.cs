/*
 * Produces plLevelsDetCollection objects wired to a data context that holds the given application
 * context. The base factory's after-create notification fires after the wiring.
 */
using DalreTix.Base.DataObjects;
using DalreTix.Base.Interfaces;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects
{
    public class plLevelsDetCollectionFactory : slDataObjectCollectionFactory
	{
		private plLevelsDetCollectionFactory()
		{ }

		public static plLevelsDetCollection Create(IslAppContext appContext, plLevelsDetDataContext dataContext)
		{
			plLevelsDetCollection result = new plLevelsDetCollection();

			dataContext.AppContext = appContext;
			result.DataObjectContext = dataContext;

			FireAfterCreate(appContext, result);
			return result;
		}

        /// <summary>
        /// A new plLevelsDetDataContext is built on every call and passed to the two-argument
        /// Create.
        /// </summary>
        public static plLevelsDetCollection Create(IslAppContext appContext)
		{
			return Create(appContext, new plLevelsDetDataContext());
		}
	}

}//namespace Britetor.Data.DataObjects
