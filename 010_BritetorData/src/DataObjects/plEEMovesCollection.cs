/*
 * Holds plEEMovesDataObject rows for the plEEMoves table on top of slDataObjectCollection. The
 * constructor registers the item type, FillMetaData maps ten property names to columns, and the
 * other members wrap untyped base calls with casts to the item type. DataContext and DefaultView
 * expose the collection's context and a binding view over the same collection that is built on
 * first use.
 */
namespace Britetor.Data.DataObjects
{
	using System;
	using System.Collections.Generic;
	using System.Resources;
	using DalreTix.Base.DataObjects;
	
	using DalreTix.Base;
	using Britetor.Data.Structure;
	
	public class plEEMovesCollection : slDataObjectCollection
	{
		/// <summary>
		/// Cached binding view: it stays null until DefaultView is first read, after which the same
		/// instance is returned for the life of the collection.
		/// </summary>
		private slBindingCollectionView<plEEMovesDataObject> _View;
		
		public plEEMovesCollection() : 		base(typeof(plEEMovesDataObject))
		{
		}
		
		/// <summary>
		/// Reinterprets the base DataObjectContext as the table-specific context; a context of any
		/// other type makes the cast throw InvalidCastException.
		/// </summary>
		public virtual Britetor.Data.Structure.plEEMovesDataContext DataContext
		{
			get
			{
				return ((Britetor.Data.Structure.plEEMovesDataContext)(this.DataObjectContext));
			}
		}
		
		public override string TableName
		{
			get
			{
				return "plEEMoves";
			}
		}
		
		[slTypedCollectionAttribute(typeof(plEEMovesDataObject))]
		public slBindingCollectionView<plEEMovesDataObject> DefaultView
		{
			get
			{
				if ((_View == null))
				{
					_View = new slBindingCollectionView<plEEMovesDataObject>(this);
				}
				return _View;
			}
		}
		
		public virtual new plEEMovesDataObject this[int index]
		{
			get
			{
				return ((plEEMovesDataObject)(base[index]));
			}
		}
		
		public int Add(plEEMovesDataObject value)
		{
			return AddItem(value);
		}
		
		public plEEMovesDataObject New()
		{
			return ((plEEMovesDataObject)(NewItem()));
		}
		
		protected override void FillMetaData(DataObjectMetaData MetaData)
		{
			MetaData.FieldMappings.Add("ID", "plID");
			MetaData.FieldMappings.Add("RevNum", "plRevNum");
			MetaData.FieldMappings.Add("MoveDate", "plMoveDate");
			MetaData.FieldMappings.Add("MoveTime", "plMoveTime");
			MetaData.FieldMappings.Add("CardNo", "plCardNo");
			MetaData.FieldMappings.Add("MoveType", "plMoveType");
			MetaData.FieldMappings.Add("MachineID", "plMachineID");
			MetaData.FieldMappings.Add("EmplID", "plEmplID");
			MetaData.FieldMappings.Add("Notes", "plNotes");
			MetaData.FieldMappings.Add("UsedDanl", "plUsedDanl");
		}
		
		public new plEEMovesDataObject Find(Predicate<plEEMovesDataObject> match)
		{
			return base.Find(match);
		}
		public new List<plEEMovesDataObject> FindAll(Predicate<plEEMovesDataObject> match)
		{
			return base.FindAll(match);
		}
	}
}
