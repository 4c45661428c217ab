using System;
using DalreTix.Base.DataObjects;


namespace Britetor.Data.Structure
{
	[Serializable()]
	public class plPayrollProcessDataSet : slDataSet
	{
		public			plPayrollProcessDataSet()
		{
			InitMetaData();
		}
		/// <summary>
		/// Forwards to the base only; this constructor adds no table and no relation.
		/// </summary>
		public			plPayrollProcessDataSet( System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context ) : base( info, context )
		{
		}
		protected		void		InitMetaData()
		{
			DataSetName		= "plPayrollProcess";
			this.Tables.Add( new plPayrollProcessDataTable() );
		}
	}
}
