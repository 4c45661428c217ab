/*
 * Builds a serializable data set named "plAbsence" holding absence and absence-analysis tables
 * linked by a relation; deserialization skips this setup.
 */
using System;
using DalreTix.Base.DataObjects;
using System.Runtime.Serialization;

namespace Britetor.Data.Structure
{
	[Serializable()]
	public class plAbsenceDataSet : slDataSet
	{
		public plAbsenceDataSet()
		{
			InitMetaData();
		}

		public plAbsenceDataSet(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        protected void InitMetaData()
        {
            base.DataSetName = "plAbsence";
			base.Tables.Add(new plAbsenceDataTable());
			base.Tables.Add(new plAbsenceAnalysisDataTable());
			// Needs both tables added first under these names; true creates constraints, so each
			// plAbseID must match a parent plID.
			base.Relations.Add("plAbsenceplIDToplAbsenceAnalysisplAbseIDRel",base.Tables["plAbsence"].Columns["plID"],base.Tables["plAbsenceAnalysis"].Columns["plAbseID"], true);
        }
	}
}
