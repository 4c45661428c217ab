using System;
using DalreTix.Base.DataObjects;


namespace Britetor.Data.Structure
{
	[Serializable()]
	public class plHeaderTeaxDataSet : slDataSet
	{
		public			plHeaderTeaxDataSet()
		{
			InitMetaData();
		}
		public			plHeaderTeaxDataSet( System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context ) : base( info, context )
		{
		}
		protected		void		InitMetaData()
		{
			DataSetName		= "plHeaderTeax";
			this.Tables.Add( new plHeaderTeaxDataTable() );
			this.Tables.Add( new plTeaxDataDataTable() );
			// The relation name joins the parent table, parent column, child table and child
			// column.
			this.Relations.Add( "plHeaderTeaxplIDToplTeaxDataplHeteIDRel" , this.Tables[ "plHeaderTeax" ].Columns[ "plID" ], this.Tables[ "plTeaxData" ].Columns[ "plHeteID" ], true );
		}
	}
}
