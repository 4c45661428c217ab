/*
 * Builds a serializable data set named "plAbsenceBalance" holding one plAbsenceBalanceDataTable,
 * created only by the parameterless constructor.
 */
using System;
using DalreTix.Base.DataObjects;
using System.Runtime.Serialization;

namespace Britetor.Data.Structure
{
	[Serializable()]
	public class plAbsenceBalanceDataSet : slDataSet
	{
		public plAbsenceBalanceDataSet()
		{
			InitMetaData();
		}

		/// <summary>
		/// Does not call InitMetaData, so no table is added here.
		/// </summary>
		public plAbsenceBalanceDataSet(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        protected void InitMetaData()
        {
            base.DataSetName = "plAbsenceBalance";
			base.Tables.Add(new plAbsenceBalanceDataTable());
        }
	}
}
