/*
 * Gives typed access to the rows of plFieldDefCopy and maps their properties to columns. Its
 * FideID column uses the same name as the foreign column in plFieldDefEnum and
 * plFieldDefParamsLine. No lookup relation to this table is declared in
 * plFieldDefinitionCollection.
 */
using System;
using System.Collections.Generic;
using DalreTix.Base.DataObjects;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects
{
	public class plFieldDefCopyCollection : slDataObjectCollection
	{
		/// <summary>
		/// Null until DefaultView first creates the view.
		/// </summary>
		slBindingCollectionView<plFieldDefCopyDataObject> _View = null;

		public plFieldDefCopyCollection() : base(typeof(plFieldDefCopyDataObject))
		{
		}

		public virtual plFieldDefCopyDataContext DataContext
		{
			get
			{
				// Casting the base context throws if it is another context type; null passes
				// through.
				return (plFieldDefCopyDataContext)DataObjectContext;
			}
		}

		public override String  TableName
		{
			get
			{
				return "plFieldDefCopy";
			}
		}

		[slTypedCollection(typeof(plFieldDefCopyDataObject))]
		public slBindingCollectionView<plFieldDefCopyDataObject> DefaultView
		{
			get
			{
				// Lazy creation shares one view among all readers of DefaultView.
				if (_View == null)
				{
					_View = new slBindingCollectionView<plFieldDefCopyDataObject>(this);
				}
				return _View;
			}
		}

        public virtual plFieldDefCopyDataObject this[int index]
        {
            // Typed read-only indexer; the cast throws on an item of another type.
            get { return (plFieldDefCopyDataObject)base[index]; }
        }

		public int Add(plFieldDefCopyDataObject value)
		{
			return base.AddItem(value);
		}

        public plFieldDefCopyDataObject New()
		{
		    return (plFieldDefCopyDataObject)base.NewItem();
		}

		protected override void FillMetaData(DataObjectMetaData MetaData)
		{
            MetaData.FieldMappings.Add("ID", "plID");
            // plFideID is the column name plFieldDefinitionCollection uses as the foreign key in
            // its relations.
            MetaData.FieldMappings.Add("FideID", "plFideID");
            MetaData.FieldMappings.Add("IsForCopy", "plIsForCopy");
            MetaData.FieldMappings.Add("RevNum", "plRevNum");
            // IsForCopy and IsForAdCopy are mapped as two separate columns.
            MetaData.FieldMappings.Add("IsForAdCopy", "plIsForAdCopy");
            MetaData.FieldMappings.Add("CalcSum", "plCalcSum");
		}

		public plFieldDefCopyDataObject      Find(Predicate<plFieldDefCopyDataObject> match)
		{
			return base.Find<plFieldDefCopyDataObject>(match);
		}

		public List<plFieldDefCopyDataObject> FindAll(Predicate<plFieldDefCopyDataObject> match)
		{
			return base.FindAll<plFieldDefCopyDataObject>(match);
		}
    }
}
