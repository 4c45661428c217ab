/*
 * Creates plEmploymentModelCollection instances: the data context takes the caller's application
 * context and is attached to the new collection. The base factory's after-create notification runs
 * before the return.
 */
using DalreTix.Base.DataObjects;
using DalreTix.Base.Interfaces;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects
{
    public class plEmploymentModelCollectionFactory : slDataObjectCollectionFactory
	{
		private plEmploymentModelCollectionFactory()
		{ }

		public static plEmploymentModelCollection Create(IslAppContext appContext, plEmploymentModelDataContext dataContext)
		{
			plEmploymentModelCollection result = new plEmploymentModelCollection();

			dataContext.AppContext = appContext;
			result.DataObjectContext = dataContext;

			FireAfterCreate(appContext, result);
			return result;
		}

        /// <summary>
        /// Shortcut that builds a fresh plEmploymentModelDataContext and delegates to the
        /// two-argument Create.
        /// </summary>
        public static plEmploymentModelCollection Create(IslAppContext appContext)
		{
			return Create(appContext, new plEmploymentModelDataContext());
		}
	}

}//namespace Britetor.Data.DataObjects
