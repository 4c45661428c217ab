/*
 * Creates plPayrollStateCollection objects bound to a plPayrollStateDataContext holding
 * appContext, and calls FireAfterCreate when the binding is done.
 */
using System;
using DalreTix.Base.DataObjects;
using Britetor.Data.Structure;
using DalreTix.Base.Interfaces;
using Britetor.Data.DataObjects;

namespace Britetor.Data.DataObjects
{
    public class plPayrollStateCollectionFactory : slDataObjectCollectionFactory
    {
        /// <summary>
        /// Blocks instantiation, so only the static members are used.
        /// </summary>
        private plPayrollStateCollectionFactory() { }

        public static plPayrollStateCollection Create(IslAppContext appContext, plPayrollStateDataContext dataContext)
        {
            plPayrollStateCollection result = new plPayrollStateCollection();
            dataContext.AppContext = appContext;
            result.DataObjectContext = dataContext;
            // Runs once per Create call, after the data context is attached.
            FireAfterCreate(appContext, result);
            return result;
        }

        public static plPayrollStateCollection Create(IslAppContext appContext)
        {
            return Create(appContext, new plPayrollStateDataContext());
        }
    }
}
