using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using DalreTix.Base.Interfaces;

namespace DalreTix.Base.DataObjects
{
	/// <summary>
	/// The data objects of one table of the context's DataSet: all its rows, or, with ParentObject
	/// and RelationName set, the rows of the parent object's row through that relation.
	/// </summary>
	public abstract class slDataObjectCollection : IEnumerable
	{
		private readonly ConditionalWeakTable<DataRow, slDataObject> _Objects = new ConditionalWeakTable<DataRow, slDataObject>();
		private DataObjectMetaData _MetaData;

		protected slDataObjectCollection(Type dataObjectType)
		{
			DataObjectType = dataObjectType;
		}

		/// <summary>The slDataObject type of the items; built with (DataRow, slDataObjectContext).</summary>
		public Type DataObjectType { get; }

		public abstract string TableName { get; }

		public slDataObjectContext DataObjectContext { get; set; }

		public slDataObject ParentObject { get; set; }

		public string RelationName { get; set; }

		public DataObjectMetaData MetaData
		{
			get
			{
				if (_MetaData == null)
				{
					_MetaData = new DataObjectMetaData();
					FillMetaData(_MetaData);
				}
				return _MetaData;
			}
		}

		protected virtual void FillMetaData(DataObjectMetaData metaData)
		{
		}

		/// <summary>The collection's table in the context's DataSet.</summary>
		public DataTable Table
		{
			get
			{
				if (DataObjectContext == null || DataObjectContext.Data == null)
					throw new InvalidOperationException(TableName + ": the collection has no data context.");
				DataTable table = DataObjectContext.Data.Tables[TableName];
				if (table == null)
					throw new InvalidOperationException("The data context has no table " + TableName + ".");
				return table;
			}
		}

		private DataRelation Relation
		{
			get { return ParentObject == null || RelationName == null ? null : Table.DataSet.Relations[RelationName]; }
		}

		private IEnumerable<DataRow> Rows
		{
			get
			{
				DataRelation relation = Relation;
				IEnumerable<DataRow> rows = relation == null ? Table.Rows.Cast<DataRow>() : ParentObject.Row.GetChildRows(relation);
				return rows.Where(r => r.RowState != DataRowState.Deleted && r.RowState != DataRowState.Detached);
			}
		}

		private slDataObject Wrap(DataRow row)
		{
			return _Objects.GetValue(row, r =>
			{
				slDataObject item = (slDataObject)Activator.CreateInstance(DataObjectType, r, DataObjectContext);
				item.MetaData = MetaData;
				return item;
			});
		}

		private IEnumerable<slDataObject> Items
		{
			get { return Rows.Select(Wrap); }
		}

		public int Count
		{
			get { return Rows.Count(); }
		}

		public slDataObject this[int index]
		{
			get { return Wrap(Rows.ElementAt(index)); }
		}

		/// <summary>
		/// A new object on a new row of the table (linked to the parent object's row when there is
		/// one), with its default values; AddItem puts it in the table.
		/// </summary>
		public slDataObject NewItem()
		{
			DataRow row = Table.NewRow();
			DataRelation relation = Relation;
			if (relation != null)
			{
				for (int i = 0; i < relation.ChildColumns.Length; i++)
					row[relation.ChildColumns[i]] = ParentObject.Row[relation.ParentColumns[i]];
			}
			slDataObject item = Wrap(row);
			item.InitDefaultValues();
			return item;
		}

		/// <summary>
		/// Adds the object's row to the table; returns its index in the collection.
		/// </summary>
		public int AddItem(slDataObject item)
		{
			if (item.Row.RowState == DataRowState.Detached)
				Table.Rows.Add(item.Row);
			return Rows.ToList().IndexOf(item.Row);
		}

		public T Find<T>(Predicate<T> match) where T : slDataObject
		{
			return Items.Cast<T>().FirstOrDefault(i => match(i));
		}

		public List<T> FindAll<T>(Predicate<T> match) where T : slDataObject
		{
			return Items.Cast<T>().Where(i => match(i)).ToList();
		}

		public IEnumerator GetEnumerator()
		{
			return Items.ToList().GetEnumerator();
		}
	}

	/// <summary>
	/// The items of a collection as T, for binding; follows the collection's rows.
	/// </summary>
	public class slBindingCollectionView<T> : IEnumerable<T> where T : slDataObject
	{
		private readonly slDataObjectCollection _Collection;

		public slBindingCollectionView(slDataObjectCollection collection)
		{
			_Collection = collection;
		}

		public int Count
		{
			get { return _Collection.Count; }
		}

		public T this[int index]
		{
			get { return (T)_Collection[index]; }
		}

		public IEnumerator<T> GetEnumerator()
		{
			return _Collection.Cast<T>().GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}

	/// <summary>
	/// Marks a member that holds data objects of the given type.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Class)]
	public class slTypedCollectionAttribute : Attribute
	{
		public slTypedCollectionAttribute(Type dataObjectType)
		{
			DataObjectType = dataObjectType;
		}

		public Type DataObjectType { get; }
	}

	/// <summary>
	/// Base of the generated factories that make a collection on a data context.
	/// </summary>
	public abstract class slDataObjectCollectionFactory
	{
		/// <summary>
		/// Raised for every collection a factory has made, once its context and value providers are set.
		/// </summary>
		public static event Action<IslAppContext, slDataObjectCollection> AfterCreate;

		protected static void FireAfterCreate(IslAppContext appContext, slDataObjectCollection collection)
		{
			AfterCreate?.Invoke(appContext, collection);
		}
	}
}
