using System;
using DalreTix.Base.DataObjects;


namespace Britetor.Data.Structure
{
	[Serializable()]
	public class plHeaderOilDataSet : slDataSet
	{
		public			plHeaderOilDataSet()
		{
			InitMetaData();
		}
		/// <summary>
		/// Used when deserializing; it only forwards to the base and does not rerun InitMetaData.
		/// </summary>
		public			plHeaderOilDataSet( System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context ) : base( info, context )
		{
		}
		protected		void		InitMetaData()
		{
			DataSetName		= "plHeaderOil";
			this.Tables.Add( new plHeaderOilDataTable() );
			this.Tables.Add( new plDataOilDataTable() );
			this.Relations.Add( "plHeaderOilplIDToplDataOilplHeoiIDRel" , this.Tables[ "plHeaderOil" ].Columns[ "plID" ], this.Tables[ "plDataOil" ].Columns[ "plHeoiID" ], true );
		}
	}
}
