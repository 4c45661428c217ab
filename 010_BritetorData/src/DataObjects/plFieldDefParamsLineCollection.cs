/*
 * Gives typed access to the rows of plFieldDefParamsLine and maps their twelve columns. Each line
 * points to its parent parameter set through plFipaID, the column the ParamLines relation in
 * plFieldDefParamsCollection uses. This collection declares no relations, flags or typed
 * DataContext of its own.
 */
using System;
using System.Collections.Generic;
using DalreTix.Base.DataObjects;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects
{
	public class plFieldDefParamsLineCollection : slDataObjectCollection
	{
		/// <summary>
		/// Cache for DefaultView; null until the first read.
		/// </summary>
		slBindingCollectionView<plFieldDefParamsLineDataObject> _View = null;

		public plFieldDefParamsLineCollection() : base(typeof(plFieldDefParamsLineDataObject))
		{
		}

		public override String  TableName
		{
			get
			{
				return "plFieldDefParamsLine";
			}
		}

		[slTypedCollection(typeof(plFieldDefParamsLineDataObject))]
		public slBindingCollectionView<plFieldDefParamsLineDataObject> DefaultView
		{
			get
			{
				if (_View == null)
				{
					// Built once on demand, so all bindings share one view over this collection.
					_View = new slBindingCollectionView<plFieldDefParamsLineDataObject>(this);
				}
				return _View;
			}
		}

        public virtual plFieldDefParamsLineDataObject this[int index]
        {
            // Read-only; the cast throws InvalidCastException on an item of another type.
            get { return (plFieldDefParamsLineDataObject)base[index]; }
        }

		public int Add(plFieldDefParamsLineDataObject value)
		{
			return base.AddItem(value);
		}

        public plFieldDefParamsLineDataObject New()
		{
		    return (plFieldDefParamsLineDataObject)base.NewItem();
		}

		protected override void FillMetaData(DataObjectMetaData MetaData)
		{
            MetaData.FieldMappings.Add("ID", "plID");
            // plFipaID must keep this name because plFieldDefParamsCollection's ParamLines
            // relation refers to it.
            MetaData.FieldMappings.Add("FipaID", "plFipaID");
            // Column, Line and Group are separate properties, each mapped to its own column.
            MetaData.FieldMappings.Add("Column", "plColumn");
            MetaData.FieldMappings.Add("Line", "plLine");
            MetaData.FieldMappings.Add("Group", "plGroup");
            // This line also carries a plFideID column, the same name used as the foreign column
            // by the field-definition relations.
            MetaData.FieldMappings.Add("FideID", "plFideID");
            MetaData.FieldMappings.Add("ApenID", "plApenID");
            MetaData.FieldMappings.Add("DataType", "plDataType");
            MetaData.FieldMappings.Add("RSign", "plRSign");
            MetaData.FieldMappings.Add("TextTitle", "plTextTitle");
            MetaData.FieldMappings.Add("PemeID", "plPemeID");
            MetaData.FieldMappings.Add("ColumnDescr", "plColumnDescr");
		}

		public plFieldDefParamsLineDataObject      Find(Predicate<plFieldDefParamsLineDataObject> match)
		{
			return base.Find<plFieldDefParamsLineDataObject>(match);
		}

		public List<plFieldDefParamsLineDataObject> FindAll(Predicate<plFieldDefParamsLineDataObject> match)
		{
			return base.FindAll<plFieldDefParamsLineDataObject>(match);
		}
    }
}
