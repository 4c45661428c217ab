using System;
using DalreTix.Base.DataObjects;


namespace Britetor.Data.Structure
{
	[Serializable()]
	public class plPersonDataSet : slDataSet
	{
		public			plPersonDataSet()
		{
			InitMetaData();
		}
		public			plPersonDataSet( System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context ) : base( info, context )
		{
		}
		protected		void		InitMetaData()
		{
			DataSetName		= "plPerson";
			this.Tables.Add( new plPersonDataTable() );
			this.Tables.Add( new plHistoricDataTable() );
			// Here plHistoric is constrained to plPerson, so a non-null plEntityID must match the
			// plID of a person row.
			this.Relations.Add( "plPersonplIDToplHistoricplEntityIDRel" , this.Tables[ "plPerson" ].Columns[ "plID" ], this.Tables[ "plHistoric" ].Columns[ "plEntityID" ], true );
		}
	}
}
