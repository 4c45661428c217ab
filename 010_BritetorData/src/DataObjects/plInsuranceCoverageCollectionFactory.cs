/*
 * Creates plInsuranceCoverageCollection instances: the application context is stored on the data
 * context, the data context is attached to the new collection, and the base factory's after-create
 * notification then runs.
 */
using DalreTix.Base.DataObjects;
using DalreTix.Base.Interfaces;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects
{
    public class plInsuranceCoverageCollectionFactory : slDataObjectCollectionFactory
	{
		private plInsuranceCoverageCollectionFactory()
		{ }

		public static plInsuranceCoverageCollection Create(IslAppContext appContext, plInsuranceCoverageDataContext dataContext)
		{
			plInsuranceCoverageCollection result = new plInsuranceCoverageCollection();

			dataContext.AppContext = appContext;
			result.DataObjectContext = dataContext;

			FireAfterCreate(appContext, result);
			return result;
		}

        /// <summary>
        /// Shortcut overload that supplies a fresh plInsuranceCoverageDataContext and forwards it
        /// to the full Create.
        /// </summary>
        public static plInsuranceCoverageCollection Create(IslAppContext appContext)
		{
			return Create(appContext, new plInsuranceCoverageDataContext());
		}
	}

}//namespace Britetor.Data.DataObjects
