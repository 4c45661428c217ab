using System;
using DalreTix.Base.DataObjects;


namespace Britetor.Data.Structure
{
	[Serializable()]
	public class plPayrollPaymentKindDataSet : slDataSet
	{
		/// <summary>
		/// Running InitMetaData here gives each newly built instance its table at once.
		/// </summary>
		public			plPayrollPaymentKindDataSet()
		{
			InitMetaData();
		}
		public			plPayrollPaymentKindDataSet( System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context ) : base( info, context )
		{
		}
		protected		void		InitMetaData()
		{
			DataSetName		= "plPayrollPaymentKind";
			this.Tables.Add( new plPayrollPaymentKindDataTable() );
		}
	}
}
