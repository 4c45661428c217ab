using System;
using DalreTix.Base.DataObjects;


namespace Britetor.Data.Structure
{
	[Serializable()]
	public class plHeaderTayfeDataSet : slDataSet
	{
		/// <summary>
		/// Of the two constructors, only this one calls InitMetaData, so a new instance starts with
		/// both tables and the relation already in place.
		/// </summary>
		public			plHeaderTayfeDataSet()
		{
			InitMetaData();
		}
		public			plHeaderTayfeDataSet( System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context ) : base( info, context )
		{
		}
		protected		void		InitMetaData()
		{
			DataSetName		= "plHeaderTayfe";
			this.Tables.Add( new plHeaderTayfeDataTable() );
			this.Tables.Add( new plTayfeDataDataTable() );
			this.Relations.Add( "plHeaderTayfeplIDToplTayfeDataplHetaIDRel" , this.Tables[ "plHeaderTayfe" ].Columns[ "plID" ], this.Tables[ "plTayfeData" ].Columns[ "plHetaID" ], true );
		}
	}
}
