/*
 * Static factory for plScaleCollection that sets appContext on a data context, attaches it to a
 * new collection, then calls FireAfterCreate.
 */
using System;
using DalreTix.Base.DataObjects;
using Britetor.Data.Structure;
using DalreTix.Base.Interfaces;
using Britetor.Data.DataObjects;

namespace Britetor.Data.DataObjects
{
    public class plScaleCollectionFactory : slDataObjectCollectionFactory
    {
        private plScaleCollectionFactory() { }

        /// <summary>
        /// A null dataContext throws before FireAfterCreate runs.
        /// </summary>
        public static plScaleCollection Create(IslAppContext appContext, plScaleDataContext dataContext)
        {
            plScaleCollection result = new plScaleCollection();
            dataContext.AppContext = appContext;
            result.DataObjectContext = dataContext;
            FireAfterCreate(appContext, result);
            return result;
        }

        public static plScaleCollection Create(IslAppContext appContext)
        {
            // Uses a fresh plScaleDataContext per call.
            return Create(appContext, new plScaleDataContext());
        }
    }
}
