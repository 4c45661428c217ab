/*
 * Typed collection of plCmpsPayrollParmsDataObject rows for table plCmpsPayrollParms, which
 * carries the CompID, CmpsID and FileID columns. FillMetaData maps five columns and declares two
 * lookup relations, HistoricData and Reports, both starting from column plID. The typed members
 * cast to and from the untyped base collection.
 */
namespace Britetor.Data.DataObjects
{
	using System;
	using System.Collections.Generic;
	using DalreTix.Base.DataObjects;
	using Britetor.Data.Structure;

	public class plCmpsPayrollParmsCollection : slDataObjectCollection
	{
		public plCmpsPayrollParmsCollection() : base(typeof(plCmpsPayrollParmsDataObject))
		{}

		public virtual Britetor.Data.Structure.plCmpsPayrollParmsDataContext DataContext
		{
			// A direct cast, so a null context yields null and a context of another type throws
			// InvalidCastException.
			get { return (Britetor.Data.Structure.plCmpsPayrollParmsDataContext)(base.DataObjectContext); }
		}

		public override string TableName
		{
			get { return @"plCmpsPayrollParms"; }
		}

		slBindingCollectionView<plCmpsPayrollParmsDataObject> _View;
		[DalreTix.Base.DataObjects.slTypedCollectionAttribute(typeof(global::Britetor.Data.DataObjects.plCmpsPayrollParmsDataObject))]
		public slBindingCollectionView<plCmpsPayrollParmsDataObject> DefaultView
		{
			get
			{
				// The view is created on the first get, and that same instance is reused
				// afterwards.
				if (_View == null) _View = new slBindingCollectionView<plCmpsPayrollParmsDataObject>(this);
				return _View;
			}
		}

		public virtual plCmpsPayrollParmsDataObject this[int index]
		{
			get { return (plCmpsPayrollParmsDataObject)(base[index]);	}
		}

		/// <summary>
		/// Passes value to AddItem and returns its int result.
		/// </summary>
		public int Add(plCmpsPayrollParmsDataObject value) { return AddItem(value);	}
		public plCmpsPayrollParmsDataObject New() { return (plCmpsPayrollParmsDataObject)NewItem(); }

		protected override void FillMetaData(DataObjectMetaData MetaData)
		{
			#region FieldMappings

			MetaData.FieldMappings.Add("ID", "plID");
			MetaData.FieldMappings.Add("RevNum", "plRevNum");
			MetaData.FieldMappings.Add("CompID", "plCompID");
			MetaData.FieldMappings.Add("CmpsID", "plCmpsID");
			MetaData.FieldMappings.Add("FileID", "plFileID");

			#endregion

			#region LookupRelations

			MetaData.LookupRelations.Add(new LookupRelation("HistoricData", "plHistoric", "plID", "plEntityID", typeof(plHistoricCollection).AssemblyQualifiedName));
			// Reports pairs plID with plCppaID in plRepPersonsCmps. Each relation names its own
			// foreign column while both use plID on this side, and both collection types are given
			// as assembly-qualified name strings.
			MetaData.LookupRelations.Add(new LookupRelation("Reports", "plRepPersonsCmps", "plID", "plCppaID", typeof(plRepPersonsCmpsCollection).AssemblyQualifiedName));
			#endregion
		}


        #region  Find & Search
        public plCmpsPayrollParmsDataObject Find(Predicate<plCmpsPayrollParmsDataObject> match)
        {
            return base.Find<plCmpsPayrollParmsDataObject>(match);
        }

        public List<plCmpsPayrollParmsDataObject> FindAll(Predicate<plCmpsPayrollParmsDataObject> match)
        {
            return base.FindAll<plCmpsPayrollParmsDataObject>(match);
        }

        #endregion	
	}
}
