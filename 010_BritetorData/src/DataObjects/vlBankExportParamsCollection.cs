/*
 * Gives typed access to a list of vlBankExportParamsDataObject items held by the base
 * slDataObjectCollection, which receives the element type in the constructor. Typed members such
 * as DataContext, the indexer, New, Find and FindAll cast or pass along results from the untyped
 * base members. FillMetaData maps each property name to a column name with a "pl" prefix. It also
 * declares a lookup relation, PayrollEvents, to the vlBankExpPayEvent list. DefaultView creates
 * its view lazily and keeps it in _View.
 */
namespace Britetor.Data.DataObjects
{
    using System;
    using System.Collections.Generic;
    using DalreTix.Base.DataObjects;
    using Britetor.Data.Structure;
    
    
    /// <summary>
    /// Represents a collection of vlBankExportParamsDataObject instances.
    /// </summary>
    public class vlBankExportParamsCollection : slDataObjectCollection
    {
        /// <summary>
        /// Holds a reference to a DefaultView instance.
        /// </summary>
        private slBindingCollectionView<vlBankExportParamsDataObject> _View;
        
        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        public vlBankExportParamsCollection() : 
                base(typeof(vlBankExportParamsDataObject))
        {
        }
        
        /// <summary>
        /// Returns strongly typed DataContext instance.
        /// </summary>
        public virtual vlBankExportParamsDataContext DataContext
        {
            get
            {
                // A plain cast, so a null context gives null and a context of any other type
                // throws InvalidCastException.
                return ((vlBankExportParamsDataContext)(this.DataObjectContext));
            }
        }
        
        /// <summary>
        /// Returns list source name.
        /// </summary>
        public override string TableName
        {
            get
            {
                // The same fixed string is returned for every instance, whatever the contents of
                // the collection.
                return "vlBankExportParams";
            }
        }
        
        /// <summary>
        /// Gets a default vlBankExportParamsDataObject collection's view instance.
        /// </summary>
        [slTypedCollection(typeof(vlBankExportParamsDataObject))]
        public slBindingCollectionView<vlBankExportParamsDataObject> DefaultView
        {
            get
            {
                // The view is built on first read and then reused, so every caller binds to one
                // shared view over this collection.
                if ((this._View == null))
                {
                    // The collection itself is the view's source, so the view reflects items added
                    // here later rather than a snapshot.
                    this._View = new slBindingCollectionView<vlBankExportParamsDataObject>(this);
                }
                return this._View;
            }
        }
        
        /// <summary>
        /// Gets vlBankExportParamsDataObject instance this collection contains at specified index.
        /// </summary>
        public virtual vlBankExportParamsDataObject this[int index]
        {
            get
            {
                // The base indexer's bounds checks apply unchanged; this getter only adds the cast
                // to the element type.
                return ((vlBankExportParamsDataObject)(base[index]));
            }
        }
        
        /// <summary>
        /// Adds existing vlBankExportParamsDataObject instance to collection.
        /// </summary>
        /// <param name="value">Reference to vlBankExportParamsDataObject instance to add to collection.</param>
        /// <returns>Added item index number.</returns>
        public int Add(vlBankExportParamsDataObject value)
        {
            // The index comes straight from AddItem, so its numbering and any checks on the item
            // belong to the base class.
            return this.AddItem(value);
        }
        
        /// <summary>
        /// Adds new vlBankExportParamsDataObject instance to collection.
        /// </summary>
        /// <returns>Newly created vlBankExportParamsDataObject instance.</returns>
        public vlBankExportParamsDataObject New()
        {
            // The cast expects NewItem to build an instance of the type given to the base
            // constructor; any other type would throw InvalidCastException.
            return ((vlBankExportParamsDataObject)(this.NewItem()));
        }
        
        /// <summary>
        /// Fills metadata information about DataObject in it's collection.
        /// </summary>
        protected override void FillMetaData(DataObjectMetaData MetaData)
        {
            // The "plID" column mapped here is the parent key used by the PayrollEvents relation
            // at the end of this method.
            MetaData.FieldMappings.Add("ID", "plID");
            MetaData.FieldMappings.Add("PeriID", "plPeriID");
            MetaData.FieldMappings.Add("PatyID", "plPatyID");
            MetaData.FieldMappings.Add("PaprID", "plPaprID");
            MetaData.FieldMappings.Add("PaleID", "plPaleID");
            MetaData.FieldMappings.Add("Attempt", "plAttempt");
            // CodeFrom and CodeTo are mapped beside Codes, as EmplCodeFrom, EmplCodeTo and
            // EmplCodes are below; the mapping gives no rule on how they combine.
            MetaData.FieldMappings.Add("CodeFrom", "plCodeFrom");
            MetaData.FieldMappings.Add("CodeTo", "plCodeTo");
            MetaData.FieldMappings.Add("Codes", "plCodes");
            MetaData.FieldMappings.Add("PaymentDate", "plPaymentDate");
            MetaData.FieldMappings.Add("UserID", "plUserID");
            MetaData.FieldMappings.Add("WrpsID", "plWrpsID");
            MetaData.FieldMappings.Add("Companies", "plCompanies");
            MetaData.FieldMappings.Add("Sites", "plSites");
            MetaData.FieldMappings.Add("EmplCodes", "plEmplCodes");
            MetaData.FieldMappings.Add("EmplCodeFrom", "plEmplCodeFrom");
            MetaData.FieldMappings.Add("EmplCodeTo", "plEmplCodeTo");
            MetaData.FieldMappings.Add("PaevID", "plPaevID");
            MetaData.FieldMappings.Add("EmplModels", "plEmplModels");
            MetaData.FieldMappings.Add("PatmIDs", "plPatmIDs");
            MetaData.FieldMappings.Add("EmplModelID", "plEmplModelID");
            MetaData.FieldMappings.Add("EmplStatus", "plEmplStatus");
            MetaData.FieldMappings.Add("PrefID", "plPrefID");
            MetaData.FieldMappings.Add("RegnID", "plRegnID");
            MetaData.FieldMappings.Add("PaspIDs", "plPaspIDs");
            MetaData.FieldMappings.Add("PayKinds", "plPayKinds");
            MetaData.FieldMappings.Add("BankID", "plBankID");
            MetaData.FieldMappings.Add("NumPaymentOrder", "plNumPaymentOrder");
            MetaData.FieldMappings.Add("CodeCustBank", "plCodeCustBank");
            MetaData.FieldMappings.Add("ContractNumber", "plContractNumber");
            MetaData.FieldMappings.Add("Justification", "plJustification");
            MetaData.FieldMappings.Add("SerialNumFloppy", "plSerialNumFloppy");
            MetaData.FieldMappings.Add("AlphaNet", "plAlphaNet");
            MetaData.FieldMappings.Add("SubmissionDate", "plSubmissionDate");
            MetaData.FieldMappings.Add("PayDatefrom", "plPayDatefrom");
            MetaData.FieldMappings.Add("PayDateTo", "plPayDateTo");
            MetaData.FieldMappings.Add("BankAccountMaster", "plBankAccountMaster");
            MetaData.FieldMappings.Add("PaymentOrderCode", "plPaymentOrderCode");
            MetaData.FieldMappings.Add("BranchBIC", "plBranchBIC");
            MetaData.FieldMappings.Add("OrgCode", "plOrgCode");
            MetaData.FieldMappings.Add("EurobankCode", "plEurobankCode");
            MetaData.FieldMappings.Add("PayrollCalc", "plPayrollCalc");
            MetaData.FieldMappings.Add("BankAccountNum", "plBankAccountNum");
            // The relation joins this list's "plID" to "plBankExID" in vlBankExpPayEvent, whose
            // own metadata maps BankExID to that column. The child collection type travels as an
            // assembly-qualified name, a string form that Type.GetType can resolve across
            // assemblies.
            MetaData.LookupRelations.Add(new LookupRelation("PayrollEvents", "vlBankExpPayEvent", "plID", "plBankExID", typeof(vlBankExpPayEventCollection).AssemblyQualifiedName));
        }

        public vlBankExportParamsDataObject Find(Predicate<vlBankExportParamsDataObject> match)
        {
            // Passes the element type to the generic base search so the predicate receives typed
            // items without a cast at the call site.
            return base.Find<vlBankExportParamsDataObject>(match);
        }

        public List<vlBankExportParamsDataObject> FindAll(Predicate<vlBankExportParamsDataObject> match)
        {
            // Same as Find, but the base call returns a List of every item the predicate accepts
            // rather than a single match.
            return base.FindAll<vlBankExportParamsDataObject>(match);
        }
    }
}
