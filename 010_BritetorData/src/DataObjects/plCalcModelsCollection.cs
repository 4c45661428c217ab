/*
 * Typed collection of plCalcModelsDataObject rows for table plCalcModels, built on
 * slDataObjectCollection. The base constructor receives the item type. FillMetaData supplies six
 * field-to-column mappings and one lookup relation. The typed members (indexer, Add, New, Find,
 * FindAll and DefaultView) cast to and from the base class's untyped items.
 */
namespace Britetor.Data.DataObjects
{
	using System;
	using System.Collections.Generic;
	using DalreTix.Base.DataObjects;
	using Britetor.Data.Structure;

	public class plCalcModelsCollection : slDataObjectCollection
	{
		public plCalcModelsCollection() : base(typeof(plCalcModelsDataObject))
		{}

		public virtual Britetor.Data.Structure.plCalcModelsDataContext DataContext
		{
			// This is a direct cast, so a null context comes back as null and a context of any
			// other type throws InvalidCastException.
			get { return (Britetor.Data.Structure.plCalcModelsDataContext)(base.DataObjectContext); }
		}

		public override string TableName
		{
			get { return @"plCalcModels"; }
		}

		slBindingCollectionView<plCalcModelsDataObject> _View;
		[DalreTix.Base.DataObjects.slTypedCollectionAttribute(typeof(global::Britetor.Data.DataObjects.plCalcModelsDataObject))]
		public slBindingCollectionView<plCalcModelsDataObject> DefaultView
		{
			get
			{
				// The view is created on the first read and then reused, so every caller shares
				// one view over this collection.
				if (_View == null) _View = new slBindingCollectionView<plCalcModelsDataObject>(this);
				return _View;
			}
		}

		public virtual plCalcModelsDataObject this[int index]
		{
			get { return (plCalcModelsDataObject)(base[index]);	}
		}

		public int Add(plCalcModelsDataObject value) { return AddItem(value);	}
		public plCalcModelsDataObject New() { return (plCalcModelsDataObject)NewItem(); }

		protected override void FillMetaData(DataObjectMetaData MetaData)
		{
			#region FieldMappings

			MetaData.FieldMappings.Add("ID", "plID");
			MetaData.FieldMappings.Add("Code", "plCode");
			MetaData.FieldMappings.Add("Description", "plDescription");
			MetaData.FieldMappings.Add("Comments", "plComments");
			MetaData.FieldMappings.Add("RevNum", "plRevNum");
			MetaData.FieldMappings.Add("Active", "plActive");

			#endregion

			#region LookupRelations

			// Relation HistoricData pairs column plID with column plEntityID of table plHistoric,
			// and the collection type is passed as its assembly-qualified name string rather than
			// as a Type.
			MetaData.LookupRelations.Add(new LookupRelation("HistoricData", "plHistoric", "plID", "plEntityID", typeof(plHistoricCollection).AssemblyQualifiedName));

			#endregion
		}


        #region  Find & Search
        public plCalcModelsDataObject Find(Predicate<plCalcModelsDataObject> match)
        {
            return base.Find<plCalcModelsDataObject>(match);
        }

        public List<plCalcModelsDataObject> FindAll(Predicate<plCalcModelsDataObject> match)
        {
            return base.FindAll<plCalcModelsDataObject>(match);
        }

        #endregion	
	}
}
