/*
 * Gives typed access to the rows of the plEmplProgrammes table on top of the generic
 * slDataObjectCollection. Every item it hands out is cast to plEmplProgrammesDataObject, so
 * callers never deal with untyped objects. FillMetaData declares the property-to-column pairs, a
 * relation to historic data and the Signature field list. DefaultView and DataContext are both
 * layered over the same base collection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using DalreTix.Base.DataObjects;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects
{
	public class plEmplProgrammesCollection : slDataObjectCollection
	{
		/// <summary>
		/// Null until DefaultView is first read; from then on it holds the single view returned to
		/// every caller.
		/// </summary>
		slBindingCollectionView<plEmplProgrammesDataObject> _View = null;

		public plEmplProgrammesCollection() : base(typeof(plEmplProgrammesDataObject))
		{
		}

		public virtual plEmplProgrammesDataContext DataContext
		{
			get
			{
				// Plain cast of the base context. A context of another type makes this throw
				// InvalidCastException, and a null context comes back as null.
				return (plEmplProgrammesDataContext)DataObjectContext;
			}
		}

		public override String  TableName
		{
			get
			{
				return "plEmplProgrammes";
			}
		}

		[slTypedCollection(typeof(plEmplProgrammesDataObject))]
		public slBindingCollectionView<plEmplProgrammesDataObject> DefaultView
		{
			get
			{
				// Built lazily on the first read and reused afterwards, so bindings made from
				// separate reads share one view over this collection.
				if (_View == null)
				{
					_View = new slBindingCollectionView<plEmplProgrammesDataObject>(this);
				}
				return _View;
			}
		}

        public virtual plEmplProgrammesDataObject this[int index]
        {
            // Read-only typed indexer; the cast throws InvalidCastException if the base holds an
            // item of another type.
            get { return (plEmplProgrammesDataObject)base[index]; }
        }

		public int Add(plEmplProgrammesDataObject value)
		{
			return base.AddItem(value);
		}

        public plEmplProgrammesDataObject New()
		{
		    return (plEmplProgrammesDataObject)base.NewItem();
		}

		protected override void FillMetaData(DataObjectMetaData MetaData)
		{
            MetaData.FieldMappings.Add("ID", "plID");
            MetaData.FieldMappings.Add("Code", "plCode");
            MetaData.FieldMappings.Add("Description", "plDescription");
            MetaData.FieldMappings.Add("RevNum", "plRevNum");
            MetaData.FieldMappings.Add("ProgramType", "plProgramType");
            MetaData.FieldMappings.Add("SubsidyType", "plSubsidyType");
            MetaData.FieldMappings.Add("ProgramDuration", "plProgramDuration");
            MetaData.FieldMappings.Add("Decision", "plDecision");
            MetaData.FieldMappings.Add("MiniDecision", "plMiniDecision");
            // Links each programme to rows of plHistoric by pairing plID with plEntityID. The
            // collection type is passed as an assembly-qualified name string, which lets it be
            // resolved by name.
            MetaData.LookupRelations.Add(new LookupRelation("HistoricData", "plHistoric", "plID", "plEntityID", typeof(plHistoricCollection).AssemblyQualifiedName));
            // The value is a semicolon-separated list of property names, and they must match keys
            // mapped above, here Code and Description.
            MetaData.ObjectScopedFlags.Add("Signature", "Code;Description");
		}

		public plEmplProgrammesDataObject      Find(Predicate<plEmplProgrammesDataObject> match)
		{
			// Typed wrapper over the generic base search, so callers get
			// plEmplProgrammesDataObject without casting.
			return base.Find<plEmplProgrammesDataObject>(match);
		}

		public List<plEmplProgrammesDataObject> FindAll(Predicate<plEmplProgrammesDataObject> match)
		{
			return base.FindAll<plEmplProgrammesDataObject>(match);
		}
    }
}
