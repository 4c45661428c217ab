using System;
using DalreTix.Base.DataObjects;


namespace Britetor.Data.Structure
{
	[Serializable()]
	public class plPayShiftTemplDataSet : slDataSet
	{
		public			plPayShiftTemplDataSet()
		{
			InitMetaData();
		}
		public			plPayShiftTemplDataSet( System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context ) : base( info, context )
		{
		}
		protected		void		InitMetaData()
		{
			DataSetName		= "plPayShiftTempl";
			this.Tables.Add( new plPayShiftTemplDataTable() );
			this.Tables.Add( new plPayShiftTeLineDataTable() );
			// The true flag adds constraints: plPayShiftTempl.plID must be unique, and a non-null
			// plPsteID must name an existing row there.
			this.Relations.Add( "plPayShiftTemplplIDToplPayShiftTeLineplPsteIDRel" , this.Tables[ "plPayShiftTempl" ].Columns[ "plID" ], this.Tables[ "plPayShiftTeLine" ].Columns[ "plPsteID" ], true );
		}
	}
}
