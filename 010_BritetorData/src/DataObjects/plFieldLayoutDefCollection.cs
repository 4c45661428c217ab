using System;
using System.Collections.Generic;

using DalreTix.Base.DataObjects;

namespace Britetor.Data.DataObjects
{
    /// <summary>
	/// Represents a plFieldLayoutDef SL DataObject collection.
	/// <para>
	/// <inheritdoc/>
	/// </para>
	/// </summary>
    public class plFieldLayoutDefCollection : slDataObjectCollection
    {
		/// <summary>
		/// Creates an empty collection of plFieldLayoutDefDataObject items.
		/// </summary>
		public plFieldLayoutDefCollection() : base(typeof(plFieldLayoutDefDataObject))
		{
		}

		/// <summary>
		/// The DataContext.
		/// </summary>
		public virtual Britetor.Data.Structure.plFieldLayoutDefDataContext DataContext
		{
			// The cast throws InvalidCastException if the context attached to this collection is
			// of another type; it yields null if no context is set.
			get
			{
				return (Britetor.Data.Structure.plFieldLayoutDefDataContext)DataObjectContext;
			}
		}

		/// <summary>
		/// The name of the underlying table.
		/// </summary>
		public override string TableName { get { return "plFieldLayoutDef"; } }

	    /// <summary>
	    /// Gets (or creates if it doesn't exist) a <see cref="slBindingCollectionView&lt;plFieldLayoutDefDataObject&gt;"/> object, which wraps this collection.
	    /// </summary>
	    [slTypedCollection(typeof(plFieldLayoutDefDataObject))]
		public slBindingCollectionView<plFieldLayoutDefDataObject> DefaultView
        {
            get
            {
                // The view is built once on first access and reused, so every caller binds to the
                // same wrapper over this collection.
                if (_View == null)
                {
                    _View = new slBindingCollectionView<plFieldLayoutDefDataObject>(this);
                }
                return _View;
            }
        }
        private slBindingCollectionView<plFieldLayoutDefDataObject> _View;

         /// <summary>
        /// Gets a plFieldLayoutDefDataObject based on its position in this collection.
        /// </summary>
        /// <param name="index">The index (int).</param>
        /// <returns>A plFieldLayoutDefDataObject.</returns>
        public virtual new plFieldLayoutDefDataObject this[int index] { get { return (plFieldLayoutDefDataObject)base[index]; } }

		/// <summary>
		/// Adds a plFieldLayoutDefDataObject to the collection.
		/// </summary>
		/// <param name="value">The plFieldLayoutDefDataObject to add.</param>
		/// <returns>The index of the object that was added.</returns>
		public int Add(plFieldLayoutDefDataObject value)
		{
			return base.AddItem(value);
		}

		/// <summary>
		/// Creates a new plFieldLayoutDefDataObject.
		/// </summary>
		/// <returns>A new plFieldLayoutDefDataObject.</returns>
		public new plFieldLayoutDefDataObject New()
		{
			return (plFieldLayoutDefDataObject)NewItem();
		}

        /// <summary>
        /// Implementation of a data object's MetaData.
        /// </summary>
        /// <param name="MetaData">A data object's MetaData.</param>
        protected override void FillMetaData(DataObjectMetaData MetaData)
        {
            // Each entry maps a property name to a column in the plFieldLayoutDef table; the
            // property name must match the data object's member exactly.
            MetaData.FieldMappings.Add("ID", "plID");
            MetaData.FieldMappings.Add("RevNum", "plRevNum");
            MetaData.FieldMappings.Add("FideID", "plFideID");
            MetaData.FieldMappings.Add("SelDefinition", "plSelDefinition");
            MetaData.FieldMappings.Add("EditorType", "plEditorType");
            MetaData.FieldMappings.Add("EditorDescr", "plEditorDescr");
            MetaData.FieldMappings.Add("EditorInfo", "plEditorInfo");
            MetaData.FieldMappings.Add("Reserved", "plReserved");
            MetaData.FieldMappings.Add("MultiCheck", "plMultiCheck");
            MetaData.FieldMappings.Add("UsedInBrowser", "plUsedInBrowser");

			// Links each layout definition to its plAppEntLDef rows, matching this table's plID
			// against the plFildID column of the detail table.
			MetaData.LookupRelations.Add(new LookupRelation("LayoutDefinition", "plAppEntLDef", "plID", "plFildID", typeof(plAppEntLDefCollection).AssemblyQualifiedName));
        }
        
        
        /// <summary>
        /// Search for an element that matches the conditions defined by the specified predicate, and returns the first element that matches. Returns null if no element matched.
        /// </summary>
        /// <param name="match">System.Predicate&lt;plFieldLayoutDefDataObject&gt;</param>
        /// <returns>A plFieldLayoutDefDataObject</returns>
        public new plFieldLayoutDefDataObject Find(System.Predicate<plFieldLayoutDefDataObject> match)
        {
            // Returns null when no element matches, so callers must check before use.
            return base.Find(match);
        }

        /// <summary>
        /// Retrieves all elements that match the conditions defined by the specified predicate. Returns an empty list if no match is found.
        /// </summary>
        /// <param name="match">System.Predicate&lt;plFieldLayoutDefDataObject&gt;</param>
        /// <returns>A list of plFieldLayoutDefDataObject</returns>
        public new List<plFieldLayoutDefDataObject> FindAll(System.Predicate<plFieldLayoutDefDataObject> match)
        {
            // Never returns null; an empty list means no element matched.
            return base.FindAll(match);
        }
    }
}
