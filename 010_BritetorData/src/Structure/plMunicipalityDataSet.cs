using System;
using DalreTix.Base.DataObjects;


namespace Britetor.Data.Structure
{
	[Serializable()]
	public class plMunicipalityDataSet : slDataSet
	{
		public			plMunicipalityDataSet()
		{
			InitMetaData();
		}
		/// <summary>
		/// Does not call InitMetaData, so this constructor adds no table itself and leaves the rest
		/// to the base.
		/// </summary>
		public			plMunicipalityDataSet( System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context ) : base( info, context )
		{
		}
		protected		void		InitMetaData()
		{
			DataSetName		= "plMunicipality";
			this.Tables.Add( new plMunicipalityDataTable() );
		}
	}
}
