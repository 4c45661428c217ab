using System;
using System.Collections.Generic;

using DalreTix.Base.DataObjects;

namespace Britetor.Data.DataObjects
{
    /// <summary>
	/// Represents a plHeaderTaisit SL DataObject collection.
	/// <para>
	/// <inheritdoc/>
	/// </para>
	/// </summary>
    public class plHeaderTaisitCollection : slDataObjectCollection
    {
		/// <summary>
		/// Creates an empty collection of plHeaderTaisitDataObject items.
		/// </summary>
		public plHeaderTaisitCollection() : base(typeof(plHeaderTaisitDataObject))
		{
		}

		/// <summary>
		/// The DataContext.
		/// </summary>
		public virtual Britetor.Data.Structure.plHeaderTaisitDataContext DataContext
		{
			get
			{
				// The cast throws if the attached context is of another type.
				return (Britetor.Data.Structure.plHeaderTaisitDataContext)DataObjectContext;
			}
		}

		/// <summary>
		/// The name of the underlying table.
		/// </summary>
		public override string TableName { get { return "plHeaderTaisit"; } }

	    /// <summary>
	    /// Gets (or creates if it doesn't exist) a <see cref="slBindingCollectionView&lt;plHeaderTaisitDataObject&gt;"/> object, which wraps this collection.
	    /// </summary>
	    [slTypedCollection(typeof(plHeaderTaisitDataObject))]
		public slBindingCollectionView<plHeaderTaisitDataObject> DefaultView
        {
            get
            {
                // Built once and reused, so every binding sees the same view.
                if (_View == null)
                {
                    _View = new slBindingCollectionView<plHeaderTaisitDataObject>(this);
                }
                return _View;
            }
        }
        private slBindingCollectionView<plHeaderTaisitDataObject> _View;

         /// <summary>
        /// Gets a plHeaderTaisitDataObject based on its position in this collection.
        /// </summary>
        /// <param name="index">The index (int).</param>
        /// <returns>A plHeaderTaisitDataObject.</returns>
        public virtual new plHeaderTaisitDataObject this[int index] { get { return (plHeaderTaisitDataObject)base[index]; } }

		/// <summary>
		/// Adds a plHeaderTaisitDataObject to the collection.
		/// </summary>
		/// <param name="value">The plHeaderTaisitDataObject to add.</param>
		/// <returns>The index of the object that was added.</returns>
		public int Add(plHeaderTaisitDataObject value)
		{
			return base.AddItem(value);
		}

		/// <summary>
		/// Creates a new plHeaderTaisitDataObject.
		/// </summary>
		/// <returns>A new plHeaderTaisitDataObject.</returns>
		public new plHeaderTaisitDataObject New()
		{
			return (plHeaderTaisitDataObject)NewItem();
		}

        /// <summary>
        /// Implementation of a data object's MetaData.
        /// </summary>
        /// <param name="MetaData">A data object's MetaData.</param>
        protected override void FillMetaData(DataObjectMetaData MetaData)
        {
            // This header holds no amount columns, so no decimal precision settings are
            // registered.
            MetaData.FieldMappings.Add("ID", "plID");
            MetaData.FieldMappings.Add("CompID", "plCompID");
            MetaData.FieldMappings.Add("CmpsID", "plCmpsID");
            MetaData.FieldMappings.Add("AmEmployer", "plAmEmployer");
            MetaData.FieldMappings.Add("DebtorCode", "plDebtorCode");
            // The period is held as separate year and month columns, not as a single date.
            MetaData.FieldMappings.Add("ForYear", "plForYear");
            MetaData.FieldMappings.Add("ForMonth", "plForMonth");
            MetaData.FieldMappings.Add("ExportedToFile", "plExportedToFile");
            MetaData.FieldMappings.Add("IsModifiedByUser", "plIsModifiedByUser");
            MetaData.FieldMappings.Add("WakiIDCode", "plWakiIDCode");
            MetaData.FieldMappings.Add("PatyID", "plPatyID");
            MetaData.FieldMappings.Add("RevNum", "plRevNum");

			// Detail rows in plTaisitData join to this header by plHtasID = plID.
			MetaData.LookupRelations.Add(new LookupRelation("Taisitdata", "plTaisitData", "plID", "plHtasID", typeof(plTaisitDataCollection).AssemblyQualifiedName));
        }
        
        
        /// <summary>
        /// Search for an element that matches the conditions defined by the specified predicate, and returns the first element that matches. Returns null if no element matched.
        /// </summary>
        /// <param name="match">System.Predicate&lt;plHeaderTaisitDataObject&gt;</param>
        /// <returns>A plHeaderTaisitDataObject</returns>
        public new plHeaderTaisitDataObject Find(System.Predicate<plHeaderTaisitDataObject> match)
        {
            // Returns null when nothing matches.
            return base.Find(match);
        }

        /// <summary>
        /// Retrieves all elements that match the conditions defined by the specified predicate. Returns an empty list if no match is found.
        /// </summary>
        /// <param name="match">System.Predicate&lt;plHeaderTaisitDataObject&gt;</param>
        /// <returns>A list of plHeaderTaisitDataObject</returns>
        public new List<plHeaderTaisitDataObject> FindAll(System.Predicate<plHeaderTaisitDataObject> match)
        {
            // Returns an empty list when nothing matches.
            return base.FindAll(match);
        }
    }
}
