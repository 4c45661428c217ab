using System;
using System.Data;
using System.Runtime.Serialization;

namespace DalreTix.Base.DataObjects
{
	/// <summary>
	/// Base of the generated tables; each builds its own columns, keys and column flags.
	/// </summary>
	[Serializable]
	public class slDataTable : DataTable
	{
		public slDataTable()
		{
		}

		public slDataTable(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}

	/// <summary>
	/// Base of the generated data sets; each adds its tables and the relations between them.
	/// </summary>
	[Serializable]
	public class slDataSet : DataSet
	{
		public slDataSet()
		{
		}

		public slDataSet(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
