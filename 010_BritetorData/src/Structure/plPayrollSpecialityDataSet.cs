using System;
using DalreTix.Base.DataObjects;


namespace Britetor.Data.Structure
{
	[Serializable()]
	public class plPayrollSpecialityDataSet : slDataSet
	{
		/// <summary>
		/// The table is built here; InitMetaData is protected, and this constructor is its only
		/// caller in the class.
		/// </summary>
		public			plPayrollSpecialityDataSet()
		{
			InitMetaData();
		}
		public			plPayrollSpecialityDataSet( System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context ) : base( info, context )
		{
		}
		protected		void		InitMetaData()
		{
			DataSetName		= "plPayrollSpeciality";
			this.Tables.Add( new plPayrollSpecialityDataTable() );
		}
	}
}
