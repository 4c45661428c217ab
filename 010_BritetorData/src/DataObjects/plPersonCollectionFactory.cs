/*
 * Creates plPersonCollection objects whose data context carries appContext and gets one value
 * provider, a gxCountryValueProvider registered under the key gxCountry, before FireAfterCreate is
 * called.
 */
using System;
using DalreTix.Base.DataObjects;
using Britetor.Data.Structure;
using DalreTix.Base.Interfaces;
using Britetor.Data.DataObjects;
using Glx.ValueProviders;

namespace Britetor.Data.DataObjects
{
    public class plPersonCollectionFactory : slDataObjectCollectionFactory
    {
        private plPersonCollectionFactory() { }

        public static plPersonCollection Create(IslAppContext appContext, plPersonDataContext dataContext)
        {
            plPersonCollection result = new plPersonCollection();
            dataContext.AppContext = appContext;
            result.DataObjectContext = dataContext;

            IslValueProvider valueProvider;

            valueProvider = new gxCountryValueProvider();
            // The provider receives the same appContext as the data context before registration.
            valueProvider.AppContext = appContext;
            result.DataObjectContext.ValueProviders.Register("gxCountry", valueProvider);

            // Comes after registration, so FireAfterCreate sees the gxCountry provider in place.
            FireAfterCreate(appContext, result);
            return result;
        }

        public static plPersonCollection Create(IslAppContext appContext)
        {
            return Create(appContext, new plPersonDataContext());
        }
    }
}
