/*
 * Builds a two-table dataset named plHEdoepap in which plDEdoepap rows belong to plHEdoepap rows,
 * joined where plHedoID equals the parent's plID.
 */
using System;
using DalreTix.Base.DataObjects;


namespace Britetor.Data.Structure
{
	[Serializable()]
	public class plHEdoepapDataSet : slDataSet
	{
		public			plHEdoepapDataSet()
		{
			InitMetaData();
		}
		/// <summary>
		/// Skips InitMetaData, so this constructor adds no tables or relations itself.
		/// </summary>
		public			plHEdoepapDataSet( System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context ) : base( info, context )
		{
		}
		protected		void		InitMetaData()
		{
			DataSetName		= "plHEdoepap";
			this.Tables.Add( new plHEdoepapDataTable() );
			this.Tables.Add( new plDEdoepapDataTable() );
			this.Relations.Add( "plHEdoepapplIDToplDEdoepapplHedoIDRel" , this.Tables[ "plHEdoepap" ].Columns[ "plID" ], this.Tables[ "plDEdoepap" ].Columns[ "plHedoID" ], true );
		}
	}
}
