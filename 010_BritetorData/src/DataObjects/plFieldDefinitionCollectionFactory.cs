/*
 * Produces plFieldDefinitionCollection instances whose data context holds the caller's application
 * context. The base factory's after-create notification fires only after the context is attached
 * to the collection.
 */
using DalreTix.Base.DataObjects;
using DalreTix.Base.Interfaces;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects
{
    public class plFieldDefinitionCollectionFactory : slDataObjectCollectionFactory
	{
		private plFieldDefinitionCollectionFactory()
		{ }

		public static plFieldDefinitionCollection Create(IslAppContext appContext, plFieldDefinitionDataContext dataContext)
		{
			plFieldDefinitionCollection result = new plFieldDefinitionCollection();

			dataContext.AppContext = appContext;
			result.DataObjectContext = dataContext;

			FireAfterCreate(appContext, result);
			return result;
		}

        /// <summary>
        /// A new plFieldDefinitionDataContext is created on every call, giving each collection its
        /// own context.
        /// </summary>
        public static plFieldDefinitionCollection Create(IslAppContext appContext)
		{
			return Create(appContext, new plFieldDefinitionDataContext());
		}
	}

}//namespace Britetor.Data.DataObjects
