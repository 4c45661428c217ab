using System;
using DalreTix.Base.DataObjects;


namespace Britetor.Data.Structure
{
	[Serializable()]
	public class plPublicCatDataSet : slDataSet
	{
		public			plPublicCatDataSet()
		{
			InitMetaData();
		}
		public			plPublicCatDataSet( System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context ) : base( info, context )
		{
		}
		protected		void		InitMetaData()
		{
			DataSetName		= "plPublicCat";
			this.Tables.Add( new plPublicCatDataTable() );
			this.Tables.Add( new plCatDetDataTable() );
			// The true flag adds a unique constraint on plPublicCat.plID and a foreign key on
			// plCatDet.plCadeID.
			this.Relations.Add( "plPublicCatplIDToplCatDetplCadeIDRel" , this.Tables[ "plPublicCat" ].Columns[ "plID" ], this.Tables[ "plCatDet" ].Columns[ "plCadeID" ], true );
		}
	}
}
