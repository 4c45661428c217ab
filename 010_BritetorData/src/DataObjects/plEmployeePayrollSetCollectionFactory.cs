/*
 * Creates plEmployeePayrollSetCollection objects. The given application context is stored on the
 * data context, the data context is attached to the collection, and the base factory's
 * after-create notification then fires.
 */
using DalreTix.Base.DataObjects;
using DalreTix.Base.Interfaces;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects
{
    public class plEmployeePayrollSetCollectionFactory : slDataObjectCollectionFactory
	{
		private plEmployeePayrollSetCollectionFactory()
		{ }

		public static plEmployeePayrollSetCollection Create(IslAppContext appContext, plEmployeePayrollSetDataContext dataContext)
		{
			plEmployeePayrollSetCollection result = new plEmployeePayrollSetCollection();

			dataContext.AppContext = appContext;
			result.DataObjectContext = dataContext;

			FireAfterCreate(appContext, result);
			return result;
		}

        /// <summary>
        /// Supplies a brand-new plEmployeePayrollSetDataContext per call and forwards it, together
        /// with appContext, to the two-argument Create.
        /// </summary>
        public static plEmployeePayrollSetCollection Create(IslAppContext appContext)
		{
			return Create(appContext, new plEmployeePayrollSetDataContext());
		}
	}

}//namespace Britetor.Data.DataObjects
