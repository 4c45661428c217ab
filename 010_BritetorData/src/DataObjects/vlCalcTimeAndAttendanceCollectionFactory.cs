/*
 * Creates vlCalcTimeAndAttendanceCollection objects. Create sets the app context on a data
 * context, assigns it to a new collection, then calls FireAfterCreate before returning the
 * collection.
 */
using System;
using DalreTix.Base.Interfaces;
using DalreTix.Base.DataObjects;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects
{
	public class vlCalcTimeAndAttendanceCollectionFactory : slDataObjectCollectionFactory
	{
		private vlCalcTimeAndAttendanceCollectionFactory()
		{

		}

		public static vlCalcTimeAndAttendanceCollection Create(IslAppContext appContext, vlCalcTimeAndAttendanceDataContext dataContext)
		{
			vlCalcTimeAndAttendanceCollection tmpCol = new vlCalcTimeAndAttendanceCollection();
			dataContext.AppContext = appContext;
			tmpCol.DataObjectContext = dataContext;

			// Comes after both assignments, so it gets a collection whose data context already
			// holds appContext.
			FireAfterCreate(appContext, tmpCol);

			return tmpCol;
		}

		public static vlCalcTimeAndAttendanceCollection Create(IslAppContext appContext)
		{
			return Create(appContext, new vlCalcTimeAndAttendanceDataContext());
		}
	}
}
