/*
 * Creates plEmplProgrammesCollection objects: the application context goes onto the data context,
 * the data context goes onto the new collection, and then the base factory's after-create
 * notification runs.
 */
using DalreTix.Base.DataObjects;
using DalreTix.Base.Interfaces;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects
{
    public class plEmplProgrammesCollectionFactory : slDataObjectCollectionFactory
	{
		private plEmplProgrammesCollectionFactory()
		{ }

		public static plEmplProgrammesCollection Create(IslAppContext appContext, plEmplProgrammesDataContext dataContext)
		{
			plEmplProgrammesCollection result = new plEmplProgrammesCollection();

			dataContext.AppContext = appContext;
			result.DataObjectContext = dataContext;

			FireAfterCreate(appContext, result);
			return result;
		}

        /// <summary>
        /// Overload for callers without a prepared context; a new plEmplProgrammesDataContext is
        /// created and passed to the full Create.
        /// </summary>
        public static plEmplProgrammesCollection Create(IslAppContext appContext)
		{
			return Create(appContext, new plEmplProgrammesDataContext());
		}
	}

}//namespace Britetor.Data.DataObjects
