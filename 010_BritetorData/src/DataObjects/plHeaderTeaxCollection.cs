using System;
using System.Collections.Generic;

using DalreTix.Base.DataObjects;

namespace Britetor.Data.DataObjects
{
    /// <summary>
	/// Represents a plHeaderTeax SL DataObject collection.
	/// <para>
	/// <inheritdoc/>
	/// </para>
	/// </summary>
    public class plHeaderTeaxCollection : slDataObjectCollection
    {
		/// <summary>
		/// Creates an empty collection of plHeaderTeaxDataObject items.
		/// </summary>
		public plHeaderTeaxCollection() : base(typeof(plHeaderTeaxDataObject))
		{
		}

		/// <summary>
		/// The DataContext.
		/// </summary>
		public virtual Britetor.Data.Structure.plHeaderTeaxDataContext DataContext
		{
			get
			{
				// The cast throws if the attached context is of another type.
				return (Britetor.Data.Structure.plHeaderTeaxDataContext)DataObjectContext;
			}
		}

		/// <summary>
		/// The name of the underlying table.
		/// </summary>
		public override string TableName { get { return "plHeaderTeax"; } }

	    /// <summary>
	    /// Gets (or creates if it doesn't exist) a <see cref="slBindingCollectionView&lt;plHeaderTeaxDataObject&gt;"/> object, which wraps this collection.
	    /// </summary>
	    [slTypedCollection(typeof(plHeaderTeaxDataObject))]
		public slBindingCollectionView<plHeaderTeaxDataObject> DefaultView
        {
            get
            {
                // The view is created on first access and then reused.
                if (_View == null)
                {
                    _View = new slBindingCollectionView<plHeaderTeaxDataObject>(this);
                }
                return _View;
            }
        }
        private slBindingCollectionView<plHeaderTeaxDataObject> _View;

         /// <summary>
        /// Gets a plHeaderTeaxDataObject based on its position in this collection.
        /// </summary>
        /// <param name="index">The index (int).</param>
        /// <returns>A plHeaderTeaxDataObject.</returns>
        public virtual new plHeaderTeaxDataObject this[int index] { get { return (plHeaderTeaxDataObject)base[index]; } }

		/// <summary>
		/// Adds a plHeaderTeaxDataObject to the collection.
		/// </summary>
		/// <param name="value">The plHeaderTeaxDataObject to add.</param>
		/// <returns>The index of the object that was added.</returns>
		public int Add(plHeaderTeaxDataObject value)
		{
			return base.AddItem(value);
		}

		/// <summary>
		/// Creates a new plHeaderTeaxDataObject.
		/// </summary>
		/// <returns>A new plHeaderTeaxDataObject.</returns>
		public new plHeaderTeaxDataObject New()
		{
			return (plHeaderTeaxDataObject)NewItem();
		}

        /// <summary>
        /// Implementation of a data object's MetaData.
        /// </summary>
        /// <param name="MetaData">A data object's MetaData.</param>
        protected override void FillMetaData(DataObjectMetaData MetaData)
        {
            // This header maps only key, period and status columns and registers no decimal
            // precision.
            MetaData.FieldMappings.Add("ID", "plID");
            MetaData.FieldMappings.Add("CompID", "plCompID");
            MetaData.FieldMappings.Add("CmpsID", "plCmpsID");
            // The employer number is held in plAmTeaxEmployer, not in the plAmEmployer column that
            // the other headers use.
            MetaData.FieldMappings.Add("AmTeaxEmployer", "plAmTeaxEmployer");
            MetaData.FieldMappings.Add("ExportedToFile", "plExportedToFile");
            MetaData.FieldMappings.Add("ForYear", "plForYear");
            MetaData.FieldMappings.Add("ForMonth", "plForMonth");
            MetaData.FieldMappings.Add("DebtorCode", "plDebtorCode");
            MetaData.FieldMappings.Add("IsModifiedByUser", "plIsModifiedByUser");
            MetaData.FieldMappings.Add("RevNum", "plRevNum");

			// Detail rows in plTeaxData join to this header by plHeteID = plID.
			MetaData.LookupRelations.Add(new LookupRelation("TeaxData", "plTeaxData", "plID", "plHeteID", typeof(plTeaxDataCollection).AssemblyQualifiedName));
        }
        
        
        /// <summary>
        /// Search for an element that matches the conditions defined by the specified predicate, and returns the first element that matches. Returns null if no element matched.
        /// </summary>
        /// <param name="match">System.Predicate&lt;plHeaderTeaxDataObject&gt;</param>
        /// <returns>A plHeaderTeaxDataObject</returns>
        public new plHeaderTeaxDataObject Find(System.Predicate<plHeaderTeaxDataObject> match)
        {
            // Returns null if no element matches.
            return base.Find(match);
        }

        /// <summary>
        /// Retrieves all elements that match the conditions defined by the specified predicate. Returns an empty list if no match is found.
        /// </summary>
        /// <param name="match">System.Predicate&lt;plHeaderTeaxDataObject&gt;</param>
        /// <returns>A list of plHeaderTeaxDataObject</returns>
        public new List<plHeaderTeaxDataObject> FindAll(System.Predicate<plHeaderTeaxDataObject> match)
        {
            // Returns an empty list if no element matches.
            return base.FindAll(match);
        }
    }
}
