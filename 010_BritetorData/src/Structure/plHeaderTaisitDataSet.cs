using System;
using DalreTix.Base.DataObjects;


namespace Britetor.Data.Structure
{
	[Serializable()]
	public class plHeaderTaisitDataSet : slDataSet
	{
		public			plHeaderTaisitDataSet()
		{
			InitMetaData();
		}
		public			plHeaderTaisitDataSet( System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context ) : base( info, context )
		{
		}
		protected		void		InitMetaData()
		{
			DataSetName		= "plHeaderTaisit";
			this.Tables.Add( new plHeaderTaisitDataTable() );
			this.Tables.Add( new plTaisitDataDataTable() );
			// Passing true makes plID unique in plHeaderTaisit and stops a non-null plHtasID in
			// plTaisitData from pointing at a plID that is not there.
			this.Relations.Add( "plHeaderTaisitplIDToplTaisitDataplHtasIDRel" , this.Tables[ "plHeaderTaisit" ].Columns[ "plID" ], this.Tables[ "plTaisitData" ].Columns[ "plHtasID" ], true );
		}
	}
}
