using System;
using DalreTix.Base.DataObjects;


namespace Britetor.Data.Structure
{
	[Serializable()]
	public class plPayrollConditionDataSet : slDataSet
	{
		public			plPayrollConditionDataSet()
		{
			InitMetaData();
		}
		public			plPayrollConditionDataSet( System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context ) : base( info, context )
		{
		}
		protected		void		InitMetaData()
		{
			DataSetName		= "plPayrollCondition";
			this.Tables.Add( new plPayrollConditionDataTable() );
			// All three child tables go in before any relation, because each relation looks its
			// tables up by name.
			this.Tables.Add( new plCondTypePaleDataTable() );
			this.Tables.Add( new plCondTypePaprDataTable() );
			this.Tables.Add( new plCondTypePatyDataTable() );
			this.Relations.Add( "plPayrollConditionplIDToplCondTypePaleplPacnIDRel" , this.Tables[ "plPayrollCondition" ].Columns[ "plID" ], this.Tables[ "plCondTypePale" ].Columns[ "plPacnID" ], true );
			this.Relations.Add( "plPayrollConditionplIDToplCondTypePaprplPacnIDRel" , this.Tables[ "plPayrollCondition" ].Columns[ "plID" ], this.Tables[ "plCondTypePapr" ].Columns[ "plPacnID" ], true );
			// With constraints on, one plID value such as 12 can own rows in all three child
			// tables, each of them with plPacnID 12.
			this.Relations.Add( "plPayrollConditionplIDToplCondTypePatyplPacnIDRel" , this.Tables[ "plPayrollCondition" ].Columns[ "plID" ], this.Tables[ "plCondTypePaty" ].Columns[ "plPacnID" ], true );
		}
	}
}
