using System;
using DalreTix.Base.DataObjects;


namespace Britetor.Data.Structure
{
	[Serializable()]
	public class plPayrollPositionDataSet : slDataSet
	{
		/// <summary>
		/// Builds the schema by calling InitMetaData once for each new instance.
		/// </summary>
		public			plPayrollPositionDataSet()
		{
			InitMetaData();
		}
		public			plPayrollPositionDataSet( System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context ) : base( info, context )
		{
		}
		protected		void		InitMetaData()
		{
			DataSetName		= "plPayrollPosition";
			this.Tables.Add( new plPayrollPositionDataTable() );
		}
	}
}
