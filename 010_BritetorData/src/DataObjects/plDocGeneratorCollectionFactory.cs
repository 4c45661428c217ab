/*
 * Creates plDocGeneratorCollection instances: the caller's application context is written onto the
 * data context, that context is attached to a new collection, and the base factory's after-create
 * notification is raised before the collection is returned.
 */
using DalreTix.Base.DataObjects;
using DalreTix.Base.Interfaces;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects
{
    public class plDocGeneratorCollectionFactory : slDataObjectCollectionFactory
	{
		private plDocGeneratorCollectionFactory()
		{ }

		public static plDocGeneratorCollection Create(IslAppContext appContext, plDocGeneratorDataContext dataContext)
		{
			plDocGeneratorCollection result = new plDocGeneratorCollection();

			dataContext.AppContext = appContext;
			result.DataObjectContext = dataContext;

			FireAfterCreate(appContext, result);
			return result;
		}

        /// <summary>
        /// Shortcut overload that supplies a fresh plDocGeneratorDataContext and delegates to the
        /// two-argument Create.
        /// </summary>
        public static plDocGeneratorCollection Create(IslAppContext appContext)
		{
			return Create(appContext, new plDocGeneratorDataContext());
		}
	}

}//namespace Britetor.Data.DataObjects
