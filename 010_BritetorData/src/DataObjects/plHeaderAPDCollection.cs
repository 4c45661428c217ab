using System;
using System.Collections.Generic;
using System.Data;

using DalreTix.Base.DataObjects;

namespace Britetor.Data.DataObjects
{
    /// <summary>
	/// Represents a plHeaderAPD SL DataObject collection.
	/// <para>
	/// <inheritdoc/>
	/// </para>
	/// </summary>
    public class plHeaderAPDCollection : slDataObjectCollection
    {
		/// <summary>
		/// Creates an empty collection of plHeaderAPDDataObject items.
		/// </summary>
		public plHeaderAPDCollection() : base(typeof(plHeaderAPDDataObject))
		{
		}

		/// <summary>
		/// The DataContext.
		/// </summary>
		public virtual Britetor.Data.Structure.plHeaderAPDDataContext DataContext
		{
			get
			{
				// The cast throws if the attached context is not a plHeaderAPDDataContext.
				return (Britetor.Data.Structure.plHeaderAPDDataContext)DataObjectContext;
			}
		}

		/// <summary>
		/// The name of the underlying table.
		/// </summary>
		public override string TableName { get { return "plHeaderAPD"; } }

	    /// <summary>
	    /// Gets (or creates if it doesn't exist) a <see cref="slBindingCollectionView&lt;plHeaderAPDDataObject&gt;"/> object, which wraps this collection.
	    /// </summary>
	    [slTypedCollection(typeof(plHeaderAPDDataObject))]
		public slBindingCollectionView<plHeaderAPDDataObject> DefaultView
        {
            get
            {
                // Created lazily on first access and cached in _View, so repeated reads return the
                // same view instance.
                if (_View == null)
                {
                    _View = new slBindingCollectionView<plHeaderAPDDataObject>(this);
                }
                return _View;
            }
        }
        private slBindingCollectionView<plHeaderAPDDataObject> _View;

         /// <summary>
        /// Gets a plHeaderAPDDataObject based on its position in this collection.
        /// </summary>
        /// <param name="index">The index (int).</param>
        /// <returns>A plHeaderAPDDataObject.</returns>
        public virtual new plHeaderAPDDataObject this[int index] { get { return (plHeaderAPDDataObject)base[index]; } }

		/// <summary>
		/// Adds a plHeaderAPDDataObject to the collection.
		/// </summary>
		/// <param name="value">The plHeaderAPDDataObject to add.</param>
		/// <returns>The index of the object that was added.</returns>
		public int Add(plHeaderAPDDataObject value)
		{
			return base.AddItem(value);
		}

		/// <summary>
		/// Creates a new plHeaderAPDDataObject.
		/// </summary>
		/// <returns>A new plHeaderAPDDataObject.</returns>
		public new plHeaderAPDDataObject New()
		{
			return (plHeaderAPDDataObject)NewItem();
		}

        /// <summary>
        /// Implementation of a data object's MetaData.
        /// </summary>
        /// <param name="MetaData">A data object's MetaData.</param>
        protected override void FillMetaData(DataObjectMetaData MetaData)
        {
            // Maps each property of the header to its column in plHeaderAPD; every column carries
            // the "pl" prefix before the property name.
            MetaData.FieldMappings.Add("ID", "plID");
            MetaData.FieldMappings.Add("CompID", "plCompID");
            MetaData.FieldMappings.Add("CmpsID", "plCmpsID");
            MetaData.FieldMappings.Add("MediaCount", "plMediaCount");
            MetaData.FieldMappings.Add("NoOfMedia", "plNoOfMedia");
            MetaData.FieldMappings.Add("FileName", "plFileName");
            MetaData.FieldMappings.Add("Version", "plVersion");
            MetaData.FieldMappings.Add("StatementType", "plStatementType");
            MetaData.FieldMappings.Add("SscoID", "plSscoID");
            MetaData.FieldMappings.Add("SscoCode", "plSscoCode");
            MetaData.FieldMappings.Add("SscoDescription", "plSscoDescription");
            MetaData.FieldMappings.Add("CompanyTitle", "plCompanyTitle");
            MetaData.FieldMappings.Add("CompanyName", "plCompanyName");
            MetaData.FieldMappings.Add("FatherName", "plFatherName");
            MetaData.FieldMappings.Add("AME", "plAME");
            MetaData.FieldMappings.Add("TIN", "plTIN");
            MetaData.FieldMappings.Add("Address", "plAddress");
            MetaData.FieldMappings.Add("AddressNum", "plAddressNum");
            MetaData.FieldMappings.Add("PostalCode", "plPostalCode");
            MetaData.FieldMappings.Add("CityID", "plCityID");
            MetaData.FieldMappings.Add("CityDescr", "plCityDescr");
            MetaData.FieldMappings.Add("FromMonth", "plFromMonth");
            MetaData.FieldMappings.Add("FromYear", "plFromYear");
            MetaData.FieldMappings.Add("ToMonth", "plToMonth");
            MetaData.FieldMappings.Add("ToYear", "plToYear");
            // Day totals take their precision from the "pl:#:da" setting rather than from a
            // currency, so they keep the same number of decimals whatever the currency.
            MetaData.DecimalMappings.Add("TotalInsuredDays", "pl:#:da");
            MetaData.FieldMappings.Add("TotalInsuredDays", "plTotalInsuredDays");
            // Amount precision follows the ValueDecs of the gxCurrency row selected by the Currid
            // value; for a currency with ValueDecs 2, a wage of 1234.567 is held as 1234.57.
            MetaData.DecimalMappings.Add("TotalWages", "!:va:Currid:gxCurrency:ValueDecs");
            MetaData.FieldMappings.Add("TotalWages", "plTotalWages");
            MetaData.DecimalMappings.Add("TotalCharges", "!:va:Currid:gxCurrency:ValueDecs");
            MetaData.FieldMappings.Add("TotalCharges", "plTotalCharges");
            MetaData.FieldMappings.Add("DateGiven", "plDateGiven");
            MetaData.FieldMappings.Add("DateOfStopActivity", "plDateOfStopActivity");
            MetaData.FieldMappings.Add("ExportedToFile", "plExportedToFile");
            MetaData.FieldMappings.Add("IsModifiedByUser", "plIsModifiedByUser");
            MetaData.FieldMappings.Add("RevNum", "plRevNum");
            MetaData.FieldMappings.Add("AMOE", "plAMOE");
            MetaData.FieldMappings.Add("ProjDescr", "plProjDescr");
            MetaData.FieldMappings.Add("ProjStreet", "plProjStreet");
            MetaData.FieldMappings.Add("ProjAddressNum", "plProjAddressNum");
            MetaData.FieldMappings.Add("ProjPostalCode", "plProjPostalCode");
            MetaData.FieldMappings.Add("ProjCityID", "plProjCityID");
            MetaData.FieldMappings.Add("ProjCityDescr", "plProjCityDescr");
            MetaData.FieldMappings.Add("ProjID", "plProjID");
            MetaData.FieldMappings.Add("SciiID", "plSciiID");
            // This table's currency column is plCurrid, mapped to the Currid name the precision
            // settings above refer to.
            MetaData.FieldMappings.Add("Currid", "plCurrid");

			// Employee detail rows in plEmployeeDataAPD point back to this header through their
			// plHAPD column, matched against plID.
			MetaData.LookupRelations.Add(new LookupRelation("EmployeeData", "plEmployeeDataAPD", "plID", "plHAPD", typeof(plEmployeeDataAPDCollection).AssemblyQualifiedName));
        }
        
        
        /// <summary>
        /// Search for an element that matches the conditions defined by the specified predicate, and returns the first element that matches. Returns null if no element matched.
        /// </summary>
        /// <param name="match">System.Predicate&lt;plHeaderAPDDataObject&gt;</param>
        /// <returns>A plHeaderAPDDataObject</returns>
        public new plHeaderAPDDataObject Find(System.Predicate<plHeaderAPDDataObject> match)
        {
            // Returns null when nothing matches.
            return base.Find(match);
        }

        /// <summary>
        /// Retrieves all elements that match the conditions defined by the specified predicate. Returns an empty list if no match is found.
        /// </summary>
        /// <param name="match">System.Predicate&lt;plHeaderAPDDataObject&gt;</param>
        /// <returns>A list of plHeaderAPDDataObject</returns>
        public new List<plHeaderAPDDataObject> FindAll(System.Predicate<plHeaderAPDDataObject> match)
        {
            // Returns an empty list, not null, when nothing matches.
            return base.FindAll(match);
        }
    }
}
