/*
 * Gives typed access to the rows of plFieldDefinition and describes their columns, two lookup
 * relations and a Signature flag to the base collection. Both relations match this table's plID
 * against a plFideID column. One points into plFieldDefEnum, mapped by plFieldDefEnumCollection;
 * the other points into plAppEntFieldDef. DefaultView, the indexer, Find and FindAll all cast the
 * same base items to plFieldDefinitionDataObject. With twenty-two mapped properties, this is the
 * widest table among these collections.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using DalreTix.Base.DataObjects;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects
{
	public class plFieldDefinitionCollection : slDataObjectCollection
	{
		/// <summary>
		/// Stays null until DefaultView first creates the view; afterwards that one instance is
		/// returned.
		/// </summary>
		slBindingCollectionView<plFieldDefinitionDataObject> _View = null;

		public plFieldDefinitionCollection() : base(typeof(plFieldDefinitionDataObject))
		{
		}

		public virtual plFieldDefinitionDataContext DataContext
		{
			get
			{
				// Throws InvalidCastException if the base context is another type; a null context
				// gives null.
				return (plFieldDefinitionDataContext)DataObjectContext;
			}
		}

		public override String  TableName
		{
			get
			{
				return "plFieldDefinition";
			}
		}

		[slTypedCollection(typeof(plFieldDefinitionDataObject))]
		public slBindingCollectionView<plFieldDefinitionDataObject> DefaultView
		{
			get
			{
				// Lazy creation means the view exists only once something reads DefaultView, and
				// it is then shared.
				if (_View == null)
				{
					_View = new slBindingCollectionView<plFieldDefinitionDataObject>(this);
				}
				return _View;
			}
		}

        public virtual plFieldDefinitionDataObject this[int index]
        {
            // Typed read-only indexer; a mismatched item makes the cast throw.
            get { return (plFieldDefinitionDataObject)base[index]; }
        }

		public int Add(plFieldDefinitionDataObject value)
		{
			// Typed entry point to the base AddItem; its int result is passed straight back to the
			// caller.
			return base.AddItem(value);
		}

        public plFieldDefinitionDataObject New()
		{
		    return (plFieldDefinitionDataObject)base.NewItem();
		}

		protected override void FillMetaData(DataObjectMetaData MetaData)
		{
            MetaData.FieldMappings.Add("ID", "plID");
            MetaData.FieldMappings.Add("RevNum", "plRevNum");
            MetaData.FieldMappings.Add("Code", "plCode");
            MetaData.FieldMappings.Add("Description", "plDescription");
            MetaData.FieldMappings.Add("DataType", "plDataType");
            MetaData.FieldMappings.Add("FieldType", "plFieldType");
            MetaData.FieldMappings.Add("Reserved", "plReserved");
            // AppTableName, AppFieldName, AppCode and AppDescr each map to a column of their own.
            MetaData.FieldMappings.Add("AppTableName", "plAppTableName");
            MetaData.FieldMappings.Add("AppFieldName", "plAppFieldName");
            MetaData.FieldMappings.Add("AppCode", "plAppCode");
            MetaData.FieldMappings.Add("AppDescr", "plAppDescr");
            // HasDefaultValue sits next to four default columns split by kind: float, string, Guid
            // and date-time. Each kind has its own property-to-column pair.
            MetaData.FieldMappings.Add("HasDefaultValue", "plHasDefaultValue");
            MetaData.FieldMappings.Add("DefaultFloatValue", "plDefaultFloatValue");
            MetaData.FieldMappings.Add("DefaultStringValue", "plDefaultStringValue");
            MetaData.FieldMappings.Add("DefaultGuidValue", "plDefaultGuidValue");
            // The property is spelled DefaultDateTimeVal, matching its column name exactly.
            MetaData.FieldMappings.Add("DefaultDateTimeVal", "plDefaultDateTimeVal");
            MetaData.FieldMappings.Add("CurrID", "plCurrID");
            MetaData.FieldMappings.Add("RealFieldDefDecs", "plRealFieldDefDecs");
            MetaData.FieldMappings.Add("HasOnChangedEvent", "plHasOnChangedEvent");
            MetaData.FieldMappings.Add("HasFilteringEvent", "plHasFilteringEvent");
            MetaData.FieldMappings.Add("ServerOperation", "plServerOperation");
            MetaData.FieldMappings.Add("IsPersonalData", "plIsPersonalData");
            // Matches plID here with plFideID in plFieldDefEnum, the column
            // plFieldDefEnumCollection maps as FideID.
            MetaData.LookupRelations.Add(new LookupRelation("EnumDefinition", "plFieldDefEnum", "plID", "plFideID", typeof(plFieldDefEnumCollection).AssemblyQualifiedName));
            // The second relation uses the same pair of key columns but targets plAppEntFieldDef.
            // It resolves that collection type from its assembly-qualified name.
            MetaData.LookupRelations.Add(new LookupRelation("AppEntFieldDefinition", "plAppEntFieldDef", "plID", "plFideID", typeof(plAppEntFieldDefCollection).AssemblyQualifiedName));
            // Signature lists Code and Description by property name, so both keys must remain in
            // the mappings above.
            MetaData.ObjectScopedFlags.Add("Signature", "Code;Description");
		}

		public plFieldDefinitionDataObject      Find(Predicate<plFieldDefinitionDataObject> match)
		{
			// Typed pass-through to the base search; FindAll below returns all matches as a typed
			// list.
			return base.Find<plFieldDefinitionDataObject>(match);
		}

		public List<plFieldDefinitionDataObject> FindAll(Predicate<plFieldDefinitionDataObject> match)
		{
			return base.FindAll<plFieldDefinitionDataObject>(match);
		}
    }
}
