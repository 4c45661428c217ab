/*
 * Builds plPeriodicDimensionCollection objects by attaching an appContext-bearing data context and
 * registering three value providers on it under the keys plPayrollLevel, plPayrollProcess and
 * plPayrollType. Each provider gets appContext first, and FireAfterCreate runs after all
 * registrations.
 */
using System;
using DalreTix.Base.DataObjects;
using Britetor.Data.Structure;
using DalreTix.Base.Interfaces;
using Britetor.Data.DataObjects;
using Britetor.ValueProviders;

namespace Britetor.Data.DataObjects
{
    public class plPeriodicDimensionCollectionFactory : slDataObjectCollectionFactory
    {
        private plPeriodicDimensionCollectionFactory() { }

        public static plPeriodicDimensionCollection Create(IslAppContext appContext, plPeriodicDimensionDataContext dataContext)
        {
            plPeriodicDimensionCollection result = new plPeriodicDimensionCollection();
            dataContext.AppContext = appContext;
            result.DataObjectContext = dataContext;

            // One variable is reused for each provider; every instance gets AppContext before it
            // is registered.
            IslValueProvider valueProvider;

            valueProvider = new plPayrollLevelValueProvider();
            valueProvider.AppContext = appContext;
            // Registers through result.DataObjectContext, which is the caller's dataContext, so
            // the providers end up on that object.
            result.DataObjectContext.ValueProviders.Register("plPayrollLevel", valueProvider);

            valueProvider = new plPayrollProcessValueProvider();
            valueProvider.AppContext = appContext;
            result.DataObjectContext.ValueProviders.Register("plPayrollProcess", valueProvider);

            valueProvider = new plPayrollTypeValueProvider();
            valueProvider.AppContext = appContext;
            result.DataObjectContext.ValueProviders.Register("plPayrollType", valueProvider);

            // Called after the three registrations, so FireAfterCreate receives a collection whose
            // context already holds them.
            FireAfterCreate(appContext, result);
            return result;
        }

        public static plPeriodicDimensionCollection Create(IslAppContext appContext)
        {
            return Create(appContext, new plPeriodicDimensionDataContext());
        }
    }
}
