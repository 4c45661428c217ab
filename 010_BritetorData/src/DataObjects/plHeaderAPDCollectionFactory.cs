/*
 * Produces plHeaderAPDCollection objects wired to a data context holding the caller's application
 * context. The base factory's after-create notification is raised once the wiring is done.
 */
using DalreTix.Base.DataObjects;
using DalreTix.Base.Interfaces;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects
{
    public class plHeaderAPDCollectionFactory : slDataObjectCollectionFactory
	{
		private plHeaderAPDCollectionFactory()
		{ }

		public static plHeaderAPDCollection Create(IslAppContext appContext, plHeaderAPDDataContext dataContext)
		{
			plHeaderAPDCollection result = new plHeaderAPDCollection();

			dataContext.AppContext = appContext;
			result.DataObjectContext = dataContext;

			FireAfterCreate(appContext, result);
			return result;
		}

        /// <summary>
        /// Each call builds its own plHeaderAPDDataContext, so collections made this way share no
        /// context.
        /// </summary>
        public static plHeaderAPDCollection Create(IslAppContext appContext)
		{
			return Create(appContext, new plHeaderAPDDataContext());
		}
	}

}//namespace Britetor.Data.DataObjects
