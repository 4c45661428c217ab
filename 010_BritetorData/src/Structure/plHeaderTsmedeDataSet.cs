using System;
using DalreTix.Base.DataObjects;


namespace Britetor.Data.Structure
{
	[Serializable()]
	public class plHeaderTsmedeDataSet : slDataSet
	{
		public			plHeaderTsmedeDataSet()
		{
			InitMetaData();
		}
		public			plHeaderTsmedeDataSet( System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context ) : base( info, context )
		{
		}
		protected		void		InitMetaData()
		{
			DataSetName		= "plHeaderTsmede";
			this.Tables.Add( new plHeaderTsmedeDataTable() );
			this.Tables.Add( new plTsmedeDataDataTable() );
			// For example, a header with plID 7 is the parent of every plTsmedeData row whose
			// plHetsID is 7.
			this.Relations.Add( "plHeaderTsmedeplIDToplTsmedeDataplHetsIDRel" , this.Tables[ "plHeaderTsmede" ].Columns[ "plID" ], this.Tables[ "plTsmedeData" ].Columns[ "plHetsID" ], true );
		}
	}
}
