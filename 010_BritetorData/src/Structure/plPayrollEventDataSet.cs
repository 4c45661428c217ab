using System;
using DalreTix.Base.DataObjects;


namespace Britetor.Data.Structure
{
	[Serializable()]
	public class plPayrollEventDataSet : slDataSet
	{
		public			plPayrollEventDataSet()
		{
			InitMetaData();
		}
		public			plPayrollEventDataSet( System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context ) : base( info, context )
		{
		}
		protected		void		InitMetaData()
		{
			DataSetName		= "plPayrollEvent";
			this.Tables.Add( new plPayrollEventDataTable() );
			this.Tables.Add( new plPayrollEventDetDataTable() );
			this.Tables.Add( new plRetroCalcTypeDataTable() );
			this.Tables.Add( new plEmployeePayrollSetDataTable() );
			this.Relations.Add( "plPayrollEventplIDToplPayrollEventDetplPaevIDRel" , this.Tables[ "plPayrollEvent" ].Columns[ "plID" ], this.Tables[ "plPayrollEventDet" ].Columns[ "plPaevID" ], true );
			// The parent here is plPayrollEventDet, so a plRetroCalcType row reaches its
			// plPayrollEvent only through its detail row.
			this.Relations.Add( "plPayrollEventDetplIDToplRetroCalcTypeplPaedIDRel" , this.Tables[ "plPayrollEventDet" ].Columns[ "plID" ], this.Tables[ "plRetroCalcType" ].Columns[ "plPaedID" ], true );
			// plEmployeePayrollSet hangs off the same detail plID and uses the same key column
			// name, plPaedID, as plRetroCalcType.
			this.Relations.Add( "plPayrollEventDetplIDToplEmployeePayrollSetplPaedIDRel" , this.Tables[ "plPayrollEventDet" ].Columns[ "plID" ], this.Tables[ "plEmployeePayrollSet" ].Columns[ "plPaedID" ], true );
		}
	}
}
