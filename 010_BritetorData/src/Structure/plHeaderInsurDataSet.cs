using System;
using DalreTix.Base.DataObjects;


namespace Britetor.Data.Structure
{
	[Serializable()]
	public class plHeaderInsurDataSet : slDataSet
	{
		public			plHeaderInsurDataSet()
		{
			InitMetaData();
		}
		public			plHeaderInsurDataSet( System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context ) : base( info, context )
		{
		}
		protected		void		InitMetaData()
		{
			DataSetName		= "plHeaderInsur";
			this.Tables.Add( new plHeaderInsurDataTable() );
			this.Tables.Add( new plDataInsurDataTable() );
			// With constraints on, a non-null plHeinID must match an existing header plID.
			this.Relations.Add( "plHeaderInsurplIDToplDataInsurplHeinIDRel" , this.Tables[ "plHeaderInsur" ].Columns[ "plID" ], this.Tables[ "plDataInsur" ].Columns[ "plHeinID" ], true );
		}
	}
}
