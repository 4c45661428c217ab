/*
 * Creates plHeaderTsmedeCollection objects. The caller's application context goes onto the data
 * context, which is attached to a new collection before the base factory's after-create
 * notification is raised.
 */
using DalreTix.Base.DataObjects;
using DalreTix.Base.Interfaces;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects
{
    public class plHeaderTsmedeCollectionFactory : slDataObjectCollectionFactory
	{
		private plHeaderTsmedeCollectionFactory()
		{ }

		public static plHeaderTsmedeCollection Create(IslAppContext appContext, plHeaderTsmedeDataContext dataContext)
		{
			plHeaderTsmedeCollection result = new plHeaderTsmedeCollection();

			dataContext.AppContext = appContext;
			result.DataObjectContext = dataContext;

			FireAfterCreate(appContext, result);
			return result;
		}

        /// <summary>
        /// Convenience overload that creates a fresh plHeaderTsmedeDataContext and delegates to the
        /// two-argument Create.
        /// </summary>
        public static plHeaderTsmedeCollection Create(IslAppContext appContext)
		{
			return Create(appContext, new plHeaderTsmedeDataContext());
		}
	}

}//namespace Britetor.Data.DataObjects
