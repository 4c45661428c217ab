/*
 * Creates plFieldDefParamsCollection objects. The given application context is set on the data
 * context, which is then attached to the collection, and after that the base factory's
 * after-create notification is raised.
 */
using DalreTix.Base.DataObjects;
using DalreTix.Base.Interfaces;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects
{
    public class plFieldDefParamsCollectionFactory : slDataObjectCollectionFactory
	{
		private plFieldDefParamsCollectionFactory()
		{ }

		public static plFieldDefParamsCollection Create(IslAppContext appContext, plFieldDefParamsDataContext dataContext)
		{
			plFieldDefParamsCollection result = new plFieldDefParamsCollection();

			dataContext.AppContext = appContext;
			result.DataObjectContext = dataContext;

			FireAfterCreate(appContext, result);
			return result;
		}

        /// <summary>
        /// Convenience overload that supplies a fresh plFieldDefParamsDataContext and forwards to
        /// the two-argument Create.
        /// </summary>
        public static plFieldDefParamsCollection Create(IslAppContext appContext)
		{
			return Create(appContext, new plFieldDefParamsDataContext());
		}
	}

}//namespace Britetor.Data.DataObjects
