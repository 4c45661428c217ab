/*
 * Builds plFieldLayoutDefCollection objects by attaching a data context that carries the given
 * application context. The base factory's after-create notification is raised before the
 * collection is returned.
 */
using DalreTix.Base.DataObjects;
using DalreTix.Base.Interfaces;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects
{
    public class plFieldLayoutDefCollectionFactory : slDataObjectCollectionFactory
	{
		private plFieldLayoutDefCollectionFactory()
		{ }

		/// <summary>
		/// Any AppContext already on dataContext is replaced; a null dataContext throws before the
		/// collection gets a context.
		/// </summary>
		public static plFieldLayoutDefCollection Create(IslAppContext appContext, plFieldLayoutDefDataContext dataContext)
		{
			plFieldLayoutDefCollection result = new plFieldLayoutDefCollection();

			dataContext.AppContext = appContext;
			result.DataObjectContext = dataContext;

			FireAfterCreate(appContext, result);
			return result;
		}

        public static plFieldLayoutDefCollection Create(IslAppContext appContext)
		{
			return Create(appContext, new plFieldLayoutDefDataContext());
		}
	}

}//namespace Britetor.Data.DataObjects
