using System;
using System.Collections.Generic;

using DalreTix.Base.DataObjects;

namespace Britetor.Data.DataObjects
{
    /// <summary>
	/// Represents a plHeaderInsur SL DataObject collection.
	/// <para>
	/// <inheritdoc/>
	/// </para>
	/// </summary>
    public class plHeaderInsurCollection : slDataObjectCollection
    {
		/// <summary>
		/// Creates an empty collection of plHeaderInsurDataObject items.
		/// </summary>
		public plHeaderInsurCollection() : base(typeof(plHeaderInsurDataObject))
		{
		}

		/// <summary>
		/// The DataContext.
		/// </summary>
		public virtual Britetor.Data.Structure.plHeaderInsurDataContext DataContext
		{
			get
			{
				// The cast throws if the attached context is not a plHeaderInsurDataContext.
				return (Britetor.Data.Structure.plHeaderInsurDataContext)DataObjectContext;
			}
		}

		/// <summary>
		/// The name of the underlying table.
		/// </summary>
		public override string TableName { get { return "plHeaderInsur"; } }

	    /// <summary>
	    /// Gets (or creates if it doesn't exist) a <see cref="slBindingCollectionView&lt;plHeaderInsurDataObject&gt;"/> object, which wraps this collection.
	    /// </summary>
	    [slTypedCollection(typeof(plHeaderInsurDataObject))]
		public slBindingCollectionView<plHeaderInsurDataObject> DefaultView
        {
            get
            {
                // Built once and cached, so all bindings share a single view over this collection.
                if (_View == null)
                {
                    _View = new slBindingCollectionView<plHeaderInsurDataObject>(this);
                }
                return _View;
            }
        }
        private slBindingCollectionView<plHeaderInsurDataObject> _View;

         /// <summary>
        /// Gets a plHeaderInsurDataObject based on its position in this collection.
        /// </summary>
        /// <param name="index">The index (int).</param>
        /// <returns>A plHeaderInsurDataObject.</returns>
        public virtual new plHeaderInsurDataObject this[int index] { get { return (plHeaderInsurDataObject)base[index]; } }

		/// <summary>
		/// Adds a plHeaderInsurDataObject to the collection.
		/// </summary>
		/// <param name="value">The plHeaderInsurDataObject to add.</param>
		/// <returns>The index of the object that was added.</returns>
		public int Add(plHeaderInsurDataObject value)
		{
			return base.AddItem(value);
		}

		/// <summary>
		/// Creates a new plHeaderInsurDataObject.
		/// </summary>
		/// <returns>A new plHeaderInsurDataObject.</returns>
		public new plHeaderInsurDataObject New()
		{
			return (plHeaderInsurDataObject)NewItem();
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
            // CurrID is mapped before the amounts because each amount's precision is resolved
            // through this currency.
            MetaData.FieldMappings.Add("CurrID", "plCurrID");
            // The "!:va:CurrID:gxCurrency:ValueDecs" setting takes the decimal count from
            // gxCurrency.ValueDecs for the row's CurrID; with ValueDecs 2, 100.005 is kept to two
            // decimals.
            MetaData.DecimalMappings.Add("TotalSalary", "!:va:CurrID:gxCurrency:ValueDecs");
            MetaData.FieldMappings.Add("TotalSalary", "plTotalSalary");
            MetaData.DecimalMappings.Add("InsuredSalary", "!:va:CurrID:gxCurrency:ValueDecs");
            MetaData.FieldMappings.Add("InsuredSalary", "plInsuredSalary");
            MetaData.DecimalMappings.Add("Contribution", "!:va:CurrID:gxCurrency:ValueDecs");
            MetaData.FieldMappings.Add("Contribution", "plContribution");
            MetaData.FieldMappings.Add("PatyID", "plPatyID");
            // The employee share uses the same currency precision as the total contribution, so
            // both round alike.
            MetaData.DecimalMappings.Add("EmplContribution", "!:va:CurrID:gxCurrency:ValueDecs");
            MetaData.FieldMappings.Add("EmplContribution", "plEmplContribution");

			// Detail rows in plDataInsur join to this header through plHeinID = plID.
			MetaData.LookupRelations.Add(new LookupRelation("EmplData", "plDataInsur", "plID", "plHeinID", typeof(plDataInsurCollection).AssemblyQualifiedName));
        }
        
        
        /// <summary>
        /// Search for an element that matches the conditions defined by the specified predicate, and returns the first element that matches. Returns null if no element matched.
        /// </summary>
        /// <param name="match">System.Predicate&lt;plHeaderInsurDataObject&gt;</param>
        /// <returns>A plHeaderInsurDataObject</returns>
        public new plHeaderInsurDataObject Find(System.Predicate<plHeaderInsurDataObject> match)
        {
            // Returns null if no element matches.
            return base.Find(match);
        }

        /// <summary>
        /// Retrieves all elements that match the conditions defined by the specified predicate. Returns an empty list if no match is found.
        /// </summary>
        /// <param name="match">System.Predicate&lt;plHeaderInsurDataObject&gt;</param>
        /// <returns>A list of plHeaderInsurDataObject</returns>
        public new List<plHeaderInsurDataObject> FindAll(System.Predicate<plHeaderInsurDataObject> match)
        {
            // Returns an empty list when no element matches.
            return base.FindAll(match);
        }
    }
}
