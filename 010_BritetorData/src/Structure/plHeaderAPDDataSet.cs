using System;
using DalreTix.Base.DataObjects;


namespace Britetor.Data.Structure
{
	[Serializable()]
	public class plHeaderAPDDataSet : slDataSet
	{
		public			plHeaderAPDDataSet()
		{
			InitMetaData();
		}
		public			plHeaderAPDDataSet( System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context ) : base( info, context )
		{
		}
		protected		void		InitMetaData()
		{
			DataSetName		= "plHeaderAPD";
			this.Tables.Add( new plHeaderAPDDataTable() );
			this.Tables.Add( new plEmployeeDataAPDDataTable() );
			this.Tables.Add( new plInsuranceDataAPDDataTable() );
			// Tables are fetched by name here, so all three must already be added under these
			// exact table names; the true flag also creates the relation's constraints.
			this.Relations.Add( "plHeaderAPDplIDToplEmployeeDataAPDplHAPDRel" , this.Tables[ "plHeaderAPD" ].Columns[ "plID" ], this.Tables[ "plEmployeeDataAPD" ].Columns[ "plHAPD" ], true );
			this.Relations.Add( "plEmployeeDataAPDplIDToplInsuranceDataAPDplEAPDIDRel" , this.Tables[ "plEmployeeDataAPD" ].Columns[ "plID" ], this.Tables[ "plInsuranceDataAPD" ].Columns[ "plEAPDID" ], true );
		}
	}
}
