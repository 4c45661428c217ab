/*
 * Creates plEventsLogCollection objects by placing the application context on a data context and
 * attaching it to a new collection. The base factory's after-create notification then fires.
 */
using DalreTix.Base.DataObjects;
using DalreTix.Base.Interfaces;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects
{
    public class plEventsLogCollectionFactory : slDataObjectCollectionFactory
	{
		private plEventsLogCollectionFactory()
		{ }

		public static plEventsLogCollection Create(IslAppContext appContext, plEventsLogDataContext dataContext)
		{
			plEventsLogCollection result = new plEventsLogCollection();

			dataContext.AppContext = appContext;
			result.DataObjectContext = dataContext;

			FireAfterCreate(appContext, result);
			return result;
		}

        /// <summary>
        /// Overload for callers without a context; a new plEventsLogDataContext is passed on to the
        /// full Create.
        /// </summary>
        public static plEventsLogCollection Create(IslAppContext appContext)
		{
			return Create(appContext, new plEventsLogDataContext());
		}
	}

}//namespace Britetor.Data.DataObjects
