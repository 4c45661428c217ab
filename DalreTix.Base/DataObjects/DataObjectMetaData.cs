using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace DalreTix.Base.DataObjects
{
	/// <summary>
	/// What a collection tells about its data objects (filled by its FillMetaData).
	/// </summary>
	[Serializable]
	public class DataObjectMetaData
	{
		/// <summary>Property name to column name.</summary>
		public Dictionary<string, string> FieldMappings { get; } = new Dictionary<string, string>();

		/// <summary>
		/// Property name to the rule that gives its decimal places:
		/// "@:n" n places; "[module:]#:kind" the places the application sets for that kind;
		/// "!:va:KeyProperty:ValueProvider:Field" the Field of the record that the value provider finds
		/// for the object's KeyProperty (e.g. the currency's ValueDecs).
		/// </summary>
		public Dictionary<string, string> DecimalMappings { get; } = new Dictionary<string, string>();

		public Collection<LookupRelation> LookupRelations { get; } = new Collection<LookupRelation>();

		/// <summary>Flag name to value, e.g. "Signature" to the ';'-separated properties that name an object.</summary>
		public Dictionary<string, string> ObjectScopedFlags { get; } = new Dictionary<string, string>();
	}

	/// <summary>
	/// A detail table of an object: its rows have ChildColumn equal to the object's ParentColumn.
	/// </summary>
	[Serializable]
	public class LookupRelation
	{
		public LookupRelation(string name, string tableName, string parentColumn, string childColumn, string collectionTypeName)
		{
			Name = name;
			TableName = tableName;
			ParentColumn = parentColumn;
			ChildColumn = childColumn;
			CollectionTypeName = collectionTypeName;
		}

		public string Name { get; }
		public string TableName { get; }
		public string ParentColumn { get; }
		public string ChildColumn { get; }
		/// <summary>Assembly-qualified name of the detail collection's type.</summary>
		public string CollectionTypeName { get; }
	}

	/// <summary>
	/// The table column behind a data object property.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class TableColumnAttribute : Attribute
	{
		public TableColumnAttribute(string columnName, string dbColumnName, string propertyName)
		{
			ColumnName = columnName;
			DbColumnName = dbColumnName;
			PropertyName = propertyName;
		}

		public string ColumnName { get; }
		public string DbColumnName { get; }
		public string PropertyName { get; }
		/// <summary>Maximum length of a string value; 0 for other types.</summary>
		public int StringSize { get; set; }
		public string SortGroup { get; set; }
	}
}
