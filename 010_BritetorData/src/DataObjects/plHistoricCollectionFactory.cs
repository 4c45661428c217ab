/*
 * Produces plHistoricCollection instances bound to a data context holding the given application
 * context. The base factory's after-create notification fires only after the binding.
 */
using DalreTix.Base.DataObjects;
using DalreTix.Base.Interfaces;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects
{
    public class plHistoricCollectionFactory : slDataObjectCollectionFactory
	{
		private plHistoricCollectionFactory()
		{ }

		public static plHistoricCollection Create(IslAppContext appContext, plHistoricDataContext dataContext)
		{
			plHistoricCollection result = new plHistoricCollection();

			dataContext.AppContext = appContext;
			result.DataObjectContext = dataContext;

			FireAfterCreate(appContext, result);
			return result;
		}

        /// <summary>
        /// Each call gets its own new plHistoricDataContext, so collections never share one.
        /// </summary>
        public static plHistoricCollection Create(IslAppContext appContext)
		{
			return Create(appContext, new plHistoricDataContext());
		}
	}

}//namespace Britetor.Data.DataObjects
