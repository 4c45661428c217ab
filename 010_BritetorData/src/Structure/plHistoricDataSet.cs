using System;
using DalreTix.Base.DataObjects;


namespace Britetor.Data.Structure
{
	[Serializable()]
	public class plHistoricDataSet : slDataSet
	{
		public			plHistoricDataSet()
		{
			InitMetaData();
		}
		/// <summary>
		/// Adds no table itself; it only passes info and context to the base.
		/// </summary>
		public			plHistoricDataSet( System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context ) : base( info, context )
		{
		}
		protected		void		InitMetaData()
		{
			DataSetName		= "plHistoric";
			this.Tables.Add( new plHistoricDataTable() );
		}
	}
}
