using System;
using DalreTix.Base.DataObjects;


namespace Britetor.Data.Structure
{
	[Serializable()]
	public class plPeriodicDataSet : slDataSet
	{
		public			plPeriodicDataSet()
		{
			InitMetaData();
		}
		public			plPeriodicDataSet( System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context ) : base( info, context )
		{
		}
		protected		void		InitMetaData()
		{
			DataSetName		= "plPeriodic";
			this.Tables.Add( new plPeriodicDataTable() );
			this.Tables.Add( new plPeriodicDetDataTable() );
			this.Tables.Add( new plPerCharWageFinDimDataTable() );
			this.Tables.Add( new plPeriodicDetHDataTable() );
			this.Tables.Add( new plPeriodicChargeWageDataTable() );
			this.Tables.Add( new plPeriodicExpDataTable() );
			this.Tables.Add( new plPerIrregularWageDataTable() );
			this.Tables.Add( new vlPerIrregularWageDataTable() );
			this.Tables.Add( new vlPerCalcEmplPrgDataTable() );
			this.Tables.Add( new plPeriodicEmplPrgDataTable() );
			this.Relations.Add( "plPeriodicplIDToplPeriodicDetplPediIDRel" , this.Tables[ "plPeriodic" ].Columns[ "plID" ], this.Tables[ "plPeriodicDet" ].Columns[ "plPediID" ], true );
			// plPerCharWageFinDim gets its first parent here; its rows must satisfy both this
			// relation and the plPecwID one, so each non-null key must match a row in its own
			// parent.
			this.Relations.Add( "plPeriodicDetplIDToplPerCharWageFinDimplPedeIDRel" , this.Tables[ "plPeriodicDet" ].Columns[ "plID" ], this.Tables[ "plPerCharWageFinDim" ].Columns[ "plPedeID" ], true );
			this.Relations.Add( "plPeriodicplIDToplPeriodicDetHplPediIDRel" , this.Tables[ "plPeriodic" ].Columns[ "plID" ], this.Tables[ "plPeriodicDetH" ].Columns[ "plPediID" ], true );
			this.Relations.Add( "plPeriodicplIDToplPeriodicChargeWageplPediIDRel" , this.Tables[ "plPeriodic" ].Columns[ "plID" ], this.Tables[ "plPeriodicChargeWage" ].Columns[ "plPediID" ], true );
			this.Relations.Add( "plPeriodicChargeWageplIDToplPerCharWageFinDimplPecwIDRel" , this.Tables[ "plPeriodicChargeWage" ].Columns[ "plID" ], this.Tables[ "plPerCharWageFinDim" ].Columns[ "plPecwID" ], true );
			this.Relations.Add( "plPeriodicplIDToplPeriodicExpplPediIDRel" , this.Tables[ "plPeriodic" ].Columns[ "plID" ], this.Tables[ "plPeriodicExp" ].Columns[ "plPediID" ], true );
			this.Relations.Add( "plPeriodicplIDToplPerIrregularWageplPediIDRel" , this.Tables[ "plPeriodic" ].Columns[ "plID" ], this.Tables[ "plPerIrregularWage" ].Columns[ "plPediID" ], true );
			// vlPerIrregularWage is tied to plPeriodic the same way as plPerIrregularWage, through
			// its own plPediID column.
			this.Relations.Add( "plPeriodicplIDTovlPerIrregularWageplPediIDRel" , this.Tables[ "plPeriodic" ].Columns[ "plID" ], this.Tables[ "vlPerIrregularWage" ].Columns[ "plPediID" ], true );
			this.Relations.Add( "plPeriodicplIDTovlPerCalcEmplPrgplPediIDRel" , this.Tables[ "plPeriodic" ].Columns[ "plID" ], this.Tables[ "vlPerCalcEmplPrg" ].Columns[ "plPediID" ], true );
			// Example: a plPeriodic row with plID 3 owns every row with plPediID 3 across the
			// eight direct child tables.
			this.Relations.Add( "plPeriodicplIDToplPeriodicEmplPrgplPediIDRel" , this.Tables[ "plPeriodic" ].Columns[ "plID" ], this.Tables[ "plPeriodicEmplPrg" ].Columns[ "plPediID" ], true );
		}
	}
}
