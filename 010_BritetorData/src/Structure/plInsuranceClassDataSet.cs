using System;
using DalreTix.Base.DataObjects;


namespace Britetor.Data.Structure
{
	[Serializable()]
	public class plInsuranceClassDataSet : slDataSet
	{
		public			plInsuranceClassDataSet()
		{
			InitMetaData();
		}
		public			plInsuranceClassDataSet( System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context ) : base( info, context )
		{
		}
		protected		void		InitMetaData()
		{
			DataSetName		= "plInsuranceClass";
			this.Tables.Add( new plInsuranceClassDataTable() );
			this.Tables.Add( new plInsuranceClKPKLineDataTable() );
			this.Tables.Add( new plInsuranceCLSciiDataTable() );
			this.Relations.Add( "plInsuranceClassplIDToplInsuranceClKPKLineplInasIDRel" , this.Tables[ "plInsuranceClass" ].Columns[ "plID" ], this.Tables[ "plInsuranceClKPKLine" ].Columns[ "plInasID" ], true );
			// Both relations use the same parent column, but each child table has its own
			// plInasID, so a class row can have rows in either child table independently.
			this.Relations.Add( "plInsuranceClassplIDToplInsuranceCLSciiplInasIDRel" , this.Tables[ "plInsuranceClass" ].Columns[ "plID" ], this.Tables[ "plInsuranceCLScii" ].Columns[ "plInasID" ], true );
		}
	}
}
