using System;
using DalreTix.Base.DataObjects;


namespace Britetor.Data.Structure
{
	[Serializable()]
	public class plHeaderJL10DataSet : slDataSet
	{
		public			plHeaderJL10DataSet()
		{
			InitMetaData();
		}
		public			plHeaderJL10DataSet( System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context ) : base( info, context )
		{
		}
		protected		void		InitMetaData()
		{
			DataSetName		= "plHeaderJL10";
			// The header table goes in first, and the relation below can only resolve both tables
			// once they have been added.
			this.Tables.Add( new plHeaderJL10DataTable() );
			this.Tables.Add( new plEmplDataJL10DataTable() );
			this.Relations.Add( "plHeaderJL10plIDToplEmplDataJL10plEDIDRel" , this.Tables[ "plHeaderJL10" ].Columns[ "plID" ], this.Tables[ "plEmplDataJL10" ].Columns[ "plEDID" ], true );
		}
	}
}
