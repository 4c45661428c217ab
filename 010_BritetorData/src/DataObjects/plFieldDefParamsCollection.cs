/*
 * Gives typed access to the rows of plFieldDefParams and declares their columns, a Signature flag
 * and a relation to child lines. The ParamLines relation points at plFieldDefParamsLine, the table
 * mapped by plFieldDefParamsLineCollection. Those lines are matched through plFipaID, so both
 * files must agree on that column name. All typed members cast base items to
 * plFieldDefParamsDataObject.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using DalreTix.Base.DataObjects;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects
{
	public class plFieldDefParamsCollection : slDataObjectCollection
	{
		/// <summary>
		/// Null until DefaultView first builds the view.
		/// </summary>
		slBindingCollectionView<plFieldDefParamsDataObject> _View = null;

		public plFieldDefParamsCollection() : base(typeof(plFieldDefParamsDataObject))
		{
		}

		public virtual plFieldDefParamsDataContext DataContext
		{
			get
			{
				// A context of another type throws InvalidCastException; a null context yields
				// null.
				return (plFieldDefParamsDataContext)DataObjectContext;
			}
		}

		public override String  TableName
		{
			get
			{
				return "plFieldDefParams";
			}
		}

		[slTypedCollection(typeof(plFieldDefParamsDataObject))]
		public slBindingCollectionView<plFieldDefParamsDataObject> DefaultView
		{
			get
			{
				// Lazily created on the first read and shared by every later caller.
				if (_View == null)
				{
					_View = new slBindingCollectionView<plFieldDefParamsDataObject>(this);
				}
				return _View;
			}
		}

        public virtual plFieldDefParamsDataObject this[int index]
        {
            // Typed read-only indexer; a mismatched item type fails the cast.
            get { return (plFieldDefParamsDataObject)base[index]; }
        }

		public int Add(plFieldDefParamsDataObject value)
		{
			return base.AddItem(value);
		}

        public plFieldDefParamsDataObject New()
		{
		    return (plFieldDefParamsDataObject)base.NewItem();
		}

		protected override void FillMetaData(DataObjectMetaData MetaData)
		{
            MetaData.FieldMappings.Add("ID", "plID");
            MetaData.FieldMappings.Add("Description", "plDescription");
            MetaData.FieldMappings.Add("Code", "plCode");
            MetaData.FieldMappings.Add("ParamType", "plParamType");
            // RepEnum and OtherEnum are mapped as two separate columns.
            MetaData.FieldMappings.Add("RepEnum", "plRepEnum");
            MetaData.FieldMappings.Add("OtherEnum", "plOtherEnum");
            MetaData.FieldMappings.Add("RevNum", "plRevNum");
            MetaData.FieldMappings.Add("Reserved", "plReserved");
            MetaData.FieldMappings.Add("Comment", "plComment");
            MetaData.FieldMappings.Add("ModelNum", "plModelNum");
            // Pairs this table's plID with plFipaID in plFieldDefParamsLine, the column
            // plFieldDefParamsLineCollection maps as FipaID. The collection type is passed by
            // assembly-qualified name.
            MetaData.LookupRelations.Add(new LookupRelation("ParamLines", "plFieldDefParamsLine", "plID", "plFipaID", typeof(plFieldDefParamsLineCollection).AssemblyQualifiedName));
            // Signature lists Code and Description, separated by a semicolon; both must stay
            // mapped above.
            MetaData.ObjectScopedFlags.Add("Signature", "Code;Description");
		}

		public plFieldDefParamsDataObject      Find(Predicate<plFieldDefParamsDataObject> match)
		{
			return base.Find<plFieldDefParamsDataObject>(match);
		}

		public List<plFieldDefParamsDataObject> FindAll(Predicate<plFieldDefParamsDataObject> match)
		{
			return base.FindAll<plFieldDefParamsDataObject>(match);
		}
    }
}
