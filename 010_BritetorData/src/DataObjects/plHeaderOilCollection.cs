using System;
using System.Collections.Generic;

using DalreTix.Base.DataObjects;

namespace Britetor.Data.DataObjects
{
    /// <summary>
	/// Represents a plHeaderOil SL DataObject collection.
	/// <para>
	/// <inheritdoc/>
	/// </para>
	/// </summary>
    public class plHeaderOilCollection : slDataObjectCollection
    {
		/// <summary>
		/// Creates an empty collection of plHeaderOilDataObject items.
		/// </summary>
		public plHeaderOilCollection() : base(typeof(plHeaderOilDataObject))
		{
		}

		/// <summary>
		/// The DataContext.
		/// </summary>
		public virtual Britetor.Data.Structure.plHeaderOilDataContext DataContext
		{
			get
			{
				// The cast throws if the attached context is not a plHeaderOilDataContext.
				return (Britetor.Data.Structure.plHeaderOilDataContext)DataObjectContext;
			}
		}

		/// <summary>
		/// The name of the underlying table.
		/// </summary>
		public override string TableName { get { return "plHeaderOil"; } }

	    /// <summary>
	    /// Gets (or creates if it doesn't exist) a <see cref="slBindingCollectionView&lt;plHeaderOilDataObject&gt;"/> object, which wraps this collection.
	    /// </summary>
	    [slTypedCollection(typeof(plHeaderOilDataObject))]
		public slBindingCollectionView<plHeaderOilDataObject> DefaultView
        {
            get
            {
                // The view is created on first access and cached in _View.
                if (_View == null)
                {
                    _View = new slBindingCollectionView<plHeaderOilDataObject>(this);
                }
                return _View;
            }
        }
        private slBindingCollectionView<plHeaderOilDataObject> _View;

         /// <summary>
        /// Gets a plHeaderOilDataObject based on its position in this collection.
        /// </summary>
        /// <param name="index">The index (int).</param>
        /// <returns>A plHeaderOilDataObject.</returns>
        public virtual new plHeaderOilDataObject this[int index] { get { return (plHeaderOilDataObject)base[index]; } }

		/// <summary>
		/// Adds a plHeaderOilDataObject to the collection.
		/// </summary>
		/// <param name="value">The plHeaderOilDataObject to add.</param>
		/// <returns>The index of the object that was added.</returns>
		public int Add(plHeaderOilDataObject value)
		{
			return base.AddItem(value);
		}

		/// <summary>
		/// Creates a new plHeaderOilDataObject.
		/// </summary>
		/// <returns>A new plHeaderOilDataObject.</returns>
		public new plHeaderOilDataObject New()
		{
			return (plHeaderOilDataObject)NewItem();
		}

        /// <summary>
        /// Implementation of a data object's MetaData.
        /// </summary>
        /// <param name="MetaData">A data object's MetaData.</param>
        protected override void FillMetaData(DataObjectMetaData MetaData)
        {
            MetaData.FieldMappings.Add("ID", "plID");
            MetaData.FieldMappings.Add("CompID", "plCompID");
            MetaData.FieldMappings.Add("AME", "plAME");
            MetaData.FieldMappings.Add("PeriID", "plPeriID");
            MetaData.FieldMappings.Add("ExportedToFile", "plExportedToFile");
            MetaData.FieldMappings.Add("RevNum", "plRevNum");
            // The currency column is read first because the amount precision below depends on it.
            MetaData.FieldMappings.Add("CurrID", "plCurrID");
            // Precision comes from gxCurrency.ValueDecs for this row's CurrID; with ValueDecs 2,
            // 50.125 is held to two decimals.
            MetaData.DecimalMappings.Add("TotalSalary", "!:va:CurrID:gxCurrency:ValueDecs");
            MetaData.FieldMappings.Add("TotalSalary", "plTotalSalary");
            MetaData.DecimalMappings.Add("InsuredSalary", "!:va:CurrID:gxCurrency:ValueDecs");
            MetaData.FieldMappings.Add("InsuredSalary", "plInsuredSalary");
            // Employer and employee charges share the same currency precision, so their rounding
            // matches.
            MetaData.DecimalMappings.Add("EmployerCharge", "!:va:CurrID:gxCurrency:ValueDecs");
            MetaData.FieldMappings.Add("EmployerCharge", "plEmployerCharge");
            MetaData.DecimalMappings.Add("EmployeeCharge", "!:va:CurrID:gxCurrency:ValueDecs");
            MetaData.FieldMappings.Add("EmployeeCharge", "plEmployeeCharge");
            MetaData.FieldMappings.Add("PatyID", "plPatyID");

			// Detail rows in plDataOil join to this header through plHeoiID = plID.
			MetaData.LookupRelations.Add(new LookupRelation("EmplData", "plDataOil", "plID", "plHeoiID", typeof(plDataOilCollection).AssemblyQualifiedName));
        }
        
        
        /// <summary>
        /// Search for an element that matches the conditions defined by the specified predicate, and returns the first element that matches. Returns null if no element matched.
        /// </summary>
        /// <param name="match">System.Predicate&lt;plHeaderOilDataObject&gt;</param>
        /// <returns>A plHeaderOilDataObject</returns>
        public new plHeaderOilDataObject Find(System.Predicate<plHeaderOilDataObject> match)
        {
            // Returns null if no element matches.
            return base.Find(match);
        }

        /// <summary>
        /// Retrieves all elements that match the conditions defined by the specified predicate. Returns an empty list if no match is found.
        /// </summary>
        /// <param name="match">System.Predicate&lt;plHeaderOilDataObject&gt;</param>
        /// <returns>A list of plHeaderOilDataObject</returns>
        public new List<plHeaderOilDataObject> FindAll(System.Predicate<plHeaderOilDataObject> match)
        {
            // Returns an empty list if no element matches.
            return base.FindAll(match);
        }
    }
}
