/*
 * Builds plHeaderTaisitCollection objects. The application context is set on the data context, the
 * data context is attached to the collection, and then the base factory's after-create
 * notification fires.
 */
using DalreTix.Base.DataObjects;
using DalreTix.Base.Interfaces;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects
{
    public class plHeaderTaisitCollectionFactory : slDataObjectCollectionFactory
	{
		private plHeaderTaisitCollectionFactory()
		{ }

		/// <summary>
		/// Replaces any AppContext already present on dataContext; a null dataContext throws before
		/// the collection gets a context.
		/// </summary>
		public static plHeaderTaisitCollection Create(IslAppContext appContext, plHeaderTaisitDataContext dataContext)
		{
			plHeaderTaisitCollection result = new plHeaderTaisitCollection();

			dataContext.AppContext = appContext;
			result.DataObjectContext = dataContext;

			FireAfterCreate(appContext, result);
			return result;
		}

        public static plHeaderTaisitCollection Create(IslAppContext appContext)
		{
			return Create(appContext, new plHeaderTaisitDataContext());
		}
	}

}//namespace Britetor.Data.DataObjects
