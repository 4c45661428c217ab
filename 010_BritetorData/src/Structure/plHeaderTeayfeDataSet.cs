using System;
using DalreTix.Base.DataObjects;


namespace Britetor.Data.Structure
{
	[Serializable()]
	public class plHeaderTeayfeDataSet : slDataSet
	{
		public			plHeaderTeayfeDataSet()
		{
			InitMetaData();
		}
		public			plHeaderTeayfeDataSet( System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context ) : base( info, context )
		{
		}
		protected		void		InitMetaData()
		{
			DataSetName		= "plHeaderTeayfe";
			this.Tables.Add( new plHeaderTeayfeDataTable() );
			this.Tables.Add( new plTeayfeDataDataTable() );
			// The lookups by name need both tables added above; with true, a non-null child
			// plHetfID that matches no header plID is rejected.
			this.Relations.Add( "plHeaderTeayfeplIDToplTeayfeDataplHetfIDRel" , this.Tables[ "plHeaderTeayfe" ].Columns[ "plID" ], this.Tables[ "plTeayfeData" ].Columns[ "plHetfID" ], true );
		}
	}
}
