using System;
using DalreTix.Base.DataObjects;


namespace Britetor.Data.Structure
{
	[Serializable()]
	public class plInsuranceCoverageDataSet : slDataSet
	{
		public			plInsuranceCoverageDataSet()
		{
			InitMetaData();
		}
		/// <summary>
		/// Passes straight to the base and skips InitMetaData.
		/// </summary>
		public			plInsuranceCoverageDataSet( System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context ) : base( info, context )
		{
		}
		protected		void		InitMetaData()
		{
			DataSetName		= "plInsuranceCoverage";
			this.Tables.Add( new plInsuranceCoverageDataTable() );
		}
	}
}
