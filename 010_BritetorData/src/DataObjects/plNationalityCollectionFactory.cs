/*
 * Creates plNationalityCollection objects. The application context is set on a data context, which
 * is attached to a new collection, and then the base factory's after-create notification fires.
 */
using DalreTix.Base.DataObjects;
using DalreTix.Base.Interfaces;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects
{
    public class plNationalityCollectionFactory : slDataObjectCollectionFactory
	{
		private plNationalityCollectionFactory()
		{ }

		public static plNationalityCollection Create(IslAppContext appContext, plNationalityDataContext dataContext)
		{
			plNationalityCollection result = new plNationalityCollection();

			dataContext.AppContext = appContext;
			result.DataObjectContext = dataContext;

			FireAfterCreate(appContext, result);
			return result;
		}

        /// <summary>
        /// Convenience overload: each call creates its own plNationalityDataContext and delegates
        /// to the full Create.
        /// </summary>
        public static plNationalityCollection Create(IslAppContext appContext)
		{
			return Create(appContext, new plNationalityDataContext());
		}
	}

}//namespace Britetor.Data.DataObjects
