using System;
using DalreTix.Base.DataObjects;


namespace Britetor.Data.Structure
{
	[Serializable()]
	public class plPayrollPaymentTermDataSet : slDataSet
	{
		public			plPayrollPaymentTermDataSet()
		{
			InitMetaData();
		}
		/// <summary>
		/// Passes through to the base without calling InitMetaData, so it adds no table itself.
		/// </summary>
		public			plPayrollPaymentTermDataSet( System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context ) : base( info, context )
		{
		}
		protected		void		InitMetaData()
		{
			DataSetName		= "plPayrollPaymentTerm";
			this.Tables.Add( new plPayrollPaymentTermDataTable() );
		}
	}
}
