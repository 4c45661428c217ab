using System;
using DalreTix.Base.DataObjects;


namespace Britetor.Data.Structure
{
	[Serializable()]
	public class plPeriodicDimensionDataSet : slDataSet
	{
		public			plPeriodicDimensionDataSet()
		{
			InitMetaData();
		}
		public			plPeriodicDimensionDataSet( System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context ) : base( info, context )
		{
		}
		protected		void		InitMetaData()
		{
			DataSetName		= "plPeriodicDimension";
			this.Tables.Add( new plPeriodicDimensionDataTable() );
			this.Tables.Add( new plPeriodicDimPaleDataTable() );
			this.Tables.Add( new plPeriodicDimPaprDataTable() );
			this.Tables.Add( new plPeriodicDimPatyDataTable() );
			// All four tables must already be added, since each relation fetches them by name.
			this.Relations.Add( "plPeriodicDimensionplIDToplPeriodicDimPaleplPemeIDRel" , this.Tables[ "plPeriodicDimension" ].Columns[ "plID" ], this.Tables[ "plPeriodicDimPale" ].Columns[ "plPemeID" ], true );
			this.Relations.Add( "plPeriodicDimensionplIDToplPeriodicDimPaprplPemeIDRel" , this.Tables[ "plPeriodicDimension" ].Columns[ "plID" ], this.Tables[ "plPeriodicDimPapr" ].Columns[ "plPemeID" ], true );
			// With constraints on, plID must stay unique in the parent, and any non-null plPemeID
			// in the three child tables must match one of those plID values.
			this.Relations.Add( "plPeriodicDimensionplIDToplPeriodicDimPatyplPemeIDRel" , this.Tables[ "plPeriodicDimension" ].Columns[ "plID" ], this.Tables[ "plPeriodicDimPaty" ].Columns[ "plPemeID" ], true );
		}
	}
}
