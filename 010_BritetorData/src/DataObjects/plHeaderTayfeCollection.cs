using System;
using System.Collections.Generic;

using DalreTix.Base.DataObjects;

namespace Britetor.Data.DataObjects
{
    /// <summary>
	/// Represents a plHeaderTayfe SL DataObject collection.
	/// <para>
	/// <inheritdoc/>
	/// </para>
	/// </summary>
    public class plHeaderTayfeCollection : slDataObjectCollection
    {
		/// <summary>
		/// Creates an empty collection of plHeaderTayfeDataObject items.
		/// </summary>
		public plHeaderTayfeCollection() : base(typeof(plHeaderTayfeDataObject))
		{
		}

		/// <summary>
		/// The DataContext.
		/// </summary>
		public virtual Britetor.Data.Structure.plHeaderTayfeDataContext DataContext
		{
			get
			{
				// The cast throws if the attached context is not a plHeaderTayfeDataContext.
				return (Britetor.Data.Structure.plHeaderTayfeDataContext)DataObjectContext;
			}
		}

		/// <summary>
		/// The name of the underlying table.
		/// </summary>
		public override string TableName { get { return "plHeaderTayfe"; } }

	    /// <summary>
	    /// Gets (or creates if it doesn't exist) a <see cref="slBindingCollectionView&lt;plHeaderTayfeDataObject&gt;"/> object, which wraps this collection.
	    /// </summary>
	    [slTypedCollection(typeof(plHeaderTayfeDataObject))]
		public slBindingCollectionView<plHeaderTayfeDataObject> DefaultView
        {
            get
            {
                // Created lazily on first read and cached afterwards.
                if (_View == null)
                {
                    _View = new slBindingCollectionView<plHeaderTayfeDataObject>(this);
                }
                return _View;
            }
        }
        private slBindingCollectionView<plHeaderTayfeDataObject> _View;

         /// <summary>
        /// Gets a plHeaderTayfeDataObject based on its position in this collection.
        /// </summary>
        /// <param name="index">The index (int).</param>
        /// <returns>A plHeaderTayfeDataObject.</returns>
        public virtual new plHeaderTayfeDataObject this[int index] { get { return (plHeaderTayfeDataObject)base[index]; } }

		/// <summary>
		/// Adds a plHeaderTayfeDataObject to the collection.
		/// </summary>
		/// <param name="value">The plHeaderTayfeDataObject to add.</param>
		/// <returns>The index of the object that was added.</returns>
		public int Add(plHeaderTayfeDataObject value)
		{
			return base.AddItem(value);
		}

		/// <summary>
		/// Creates a new plHeaderTayfeDataObject.
		/// </summary>
		/// <returns>A new plHeaderTayfeDataObject.</returns>
		public new plHeaderTayfeDataObject New()
		{
			return (plHeaderTayfeDataObject)NewItem();
		}

        /// <summary>
        /// Implementation of a data object's MetaData.
        /// </summary>
        /// <param name="MetaData">A data object's MetaData.</param>
        protected override void FillMetaData(DataObjectMetaData MetaData)
        {
            // Maps header properties to plHeaderTayfe columns; the leading columns match those of
            // plHeaderTaisit.
            MetaData.FieldMappings.Add("ID", "plID");
            MetaData.FieldMappings.Add("CompID", "plCompID");
            MetaData.FieldMappings.Add("CmpsID", "plCmpsID");
            MetaData.FieldMappings.Add("AmEmployer", "plAmEmployer");
            MetaData.FieldMappings.Add("DebtorCode", "plDebtorCode");
            MetaData.FieldMappings.Add("ForYear", "plForYear");
            MetaData.FieldMappings.Add("ForMonth", "plForMonth");
            MetaData.FieldMappings.Add("ExportedToFile", "plExportedToFile");
            MetaData.FieldMappings.Add("IsModifiedByUser", "plIsModifiedByUser");
            MetaData.FieldMappings.Add("WakiIDCode", "plWakiIDCode");
            MetaData.FieldMappings.Add("PatyID", "plPatyID");
            MetaData.FieldMappings.Add("RevNum", "plRevNum");
            // Charge precision uses gxCurrency.ValueDecs for CurrID, yet no CurrID column is
            // mapped here, so that value must come from elsewhere on the object.
            MetaData.DecimalMappings.Add("EmployeeCharge", "!:va:CurrID:gxCurrency:ValueDecs");
            MetaData.FieldMappings.Add("EmployeeCharge", "plEmployeeCharge");
            MetaData.DecimalMappings.Add("EmployerCharge", "!:va:CurrID:gxCurrency:ValueDecs");
            MetaData.FieldMappings.Add("EmployerCharge", "plEmployerCharge");
            // Insured days use the fixed "pl:#:da" precision, independent of currency.
            MetaData.DecimalMappings.Add("InsuredDays", "pl:#:da");
            MetaData.FieldMappings.Add("InsuredDays", "plInsuredDays");
            MetaData.FieldMappings.Add("LineKind", "plLineKind");
            MetaData.DecimalMappings.Add("Wages", "!:va:CurrID:gxCurrency:ValueDecs");
            MetaData.FieldMappings.Add("Wages", "plWages");

			// Detail rows in plTayfeData join to this header through plHetaID = plID.
			MetaData.LookupRelations.Add(new LookupRelation("Tayfedata", "plTayfeData", "plID", "plHetaID", typeof(plTayfeDataCollection).AssemblyQualifiedName));
        }
        
        
        /// <summary>
        /// Search for an element that matches the conditions defined by the specified predicate, and returns the first element that matches. Returns null if no element matched.
        /// </summary>
        /// <param name="match">System.Predicate&lt;plHeaderTayfeDataObject&gt;</param>
        /// <returns>A plHeaderTayfeDataObject</returns>
        public new plHeaderTayfeDataObject Find(System.Predicate<plHeaderTayfeDataObject> match)
        {
            // Returns null when nothing matches.
            return base.Find(match);
        }

        /// <summary>
        /// Retrieves all elements that match the conditions defined by the specified predicate. Returns an empty list if no match is found.
        /// </summary>
        /// <param name="match">System.Predicate&lt;plHeaderTayfeDataObject&gt;</param>
        /// <returns>A list of plHeaderTayfeDataObject</returns>
        public new List<plHeaderTayfeDataObject> FindAll(System.Predicate<plHeaderTayfeDataObject> match)
        {
            // Returns an empty list when nothing matches.
            return base.FindAll(match);
        }
    }
}
