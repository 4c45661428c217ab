/*
 * Typed collection of plContractDataObject rows for table plContract. Its FillMetaData has the
 * most entries here: nine column mappings, two lookup relations (SetOfRules and HistoricData, both
 * from plID) and one object-scoped flag, Signature. The typed indexer, Add, New, Find and FindAll
 * cast to and from the untyped slDataObjectCollection, and DefaultView is created once on first
 * use.
 */
namespace Britetor.Data.DataObjects
{
	using System;
	using System.Collections.Generic;
	using DalreTix.Base.DataObjects;
	using Britetor.Data.Structure;

	public class plContractCollection : slDataObjectCollection
	{
		public plContractCollection() : base(typeof(plContractDataObject))
		{}

		public virtual Britetor.Data.Structure.plContractDataContext DataContext
		{
			// A direct cast, so a null context yields null and a context of another type throws
			// InvalidCastException.
			get { return (Britetor.Data.Structure.plContractDataContext)(base.DataObjectContext); }
		}

		public override string TableName
		{
			get { return @"plContract"; }
		}

		slBindingCollectionView<plContractDataObject> _View;
		[DalreTix.Base.DataObjects.slTypedCollectionAttribute(typeof(global::Britetor.Data.DataObjects.plContractDataObject))]
		public slBindingCollectionView<plContractDataObject> DefaultView
		{
			get
			{
				if (_View == null) _View = new slBindingCollectionView<plContractDataObject>(this);
				return _View;
			}
		}

		public virtual plContractDataObject this[int index]
		{
			get { return (plContractDataObject)(base[index]);	}
		}

		public int Add(plContractDataObject value) { return AddItem(value);	}
		public plContractDataObject New() { return (plContractDataObject)NewItem(); }

		protected override void FillMetaData(DataObjectMetaData MetaData)
		{
			#region FieldMappings

			MetaData.FieldMappings.Add("ID", "plID");
			MetaData.FieldMappings.Add("RevNum", "plRevNum");
			MetaData.FieldMappings.Add("Code", "plCode");
			MetaData.FieldMappings.Add("Description", "plDescription");
			MetaData.FieldMappings.Add("Comment", "plComment");
			MetaData.FieldMappings.Add("Reserved", "plReserved");
			MetaData.FieldMappings.Add("PakiID", "plPakiID");
			MetaData.FieldMappings.Add("AggrID", "plAggrID");
			MetaData.FieldMappings.Add("AgspID", "plAgspID");

			#endregion

			#region LookupRelations

			// SetOfRules pairs plID with plCoctID in plContractSetOfRule, and the related
			// collection type is passed as an assembly-qualified name string.
			MetaData.LookupRelations.Add(new LookupRelation("SetOfRules", "plContractSetOfRule", "plID", "plCoctID", typeof(plContractSetOfRuleCollection).AssemblyQualifiedName));
			MetaData.LookupRelations.Add(new LookupRelation("HistoricData", "plHistoric", "plID", "plEntityID", typeof(plHistoricCollection).AssemblyQualifiedName));
			#endregion

			#region ObjectScopedFlags

			// Flag Signature lists the fields Code and Description as one semicolon-separated
			// string. Both are names mapped above, so renaming either mapping means renaming it in
			// this string too to keep them matched.
			MetaData.ObjectScopedFlags.Add("Signature", @"Code;Description");
			#endregion
		}


        #region  Find & Search
        public plContractDataObject Find(Predicate<plContractDataObject> match)
        {
            // Delegates to the generic base Find with this item type.
            return base.Find<plContractDataObject>(match);
        }

        public List<plContractDataObject> FindAll(Predicate<plContractDataObject> match)
        {
            return base.FindAll<plContractDataObject>(match);
        }

        #endregion	
	}
}
