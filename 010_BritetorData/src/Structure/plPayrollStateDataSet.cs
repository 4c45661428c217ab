using System;
using DalreTix.Base.DataObjects;


namespace Britetor.Data.Structure
{
	[Serializable()]
	public class plPayrollStateDataSet : slDataSet
	{
		public			plPayrollStateDataSet()
		{
			InitMetaData();
		}
		/// <summary>
		/// Passes info and context on and skips InitMetaData.
		/// </summary>
		public			plPayrollStateDataSet( System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context ) : base( info, context )
		{
		}
		protected		void		InitMetaData()
		{
			DataSetName		= "plPayrollState";
			this.Tables.Add( new plPayrollStateDataTable() );
		}
	}
}
