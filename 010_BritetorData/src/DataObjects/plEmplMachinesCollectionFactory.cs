/*
 * Produces plEmplMachinesCollection instances whose data context holds the given application
 * context. The after-create notification from the base factory fires only after the context is
 * attached.
 */
using DalreTix.Base.DataObjects;
using DalreTix.Base.Interfaces;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects
{
    public class plEmplMachinesCollectionFactory : slDataObjectCollectionFactory
	{
		private plEmplMachinesCollectionFactory()
		{ }

		public static plEmplMachinesCollection Create(IslAppContext appContext, plEmplMachinesDataContext dataContext)
		{
			plEmplMachinesCollection result = new plEmplMachinesCollection();

			dataContext.AppContext = appContext;
			result.DataObjectContext = dataContext;

			FireAfterCreate(appContext, result);
			return result;
		}

        /// <summary>
        /// Gives each call its own new plEmplMachinesDataContext, so collections built this way
        /// never share a context.
        /// </summary>
        public static plEmplMachinesCollection Create(IslAppContext appContext)
		{
			return Create(appContext, new plEmplMachinesDataContext());
		}
	}

}//namespace Britetor.Data.DataObjects
