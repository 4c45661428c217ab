/*
 * Wraps one data row as a typed insurance header record, with properties mapped to "pl"-prefixed
 * columns and decimal amounts rounded before they are stored. EmplData builds its child collection
 * lazily and ties it to this object through a named relation and the shared context. CreateRules
 * adds four required-value checks and one length check to the base rules, and InitDefaultValues
 * seeds only the identifier and revision number.
 */
using System;
using System.Data;
using System.Collections.Generic;

using DalreTix.Base;
using DalreTix.Base.DataObjects;

namespace Britetor.Data.DataObjects {
    public class plHeaderInsurDataObject : slDataObject {
		/// <summary>
		/// The first get creates the collection and sets its parent, relation name and context, and
		/// later gets reuse it. A context assigned to this object afterwards does not reach an
		/// existing collection.
		/// </summary>
		[slTypedCollection(typeof(plDataInsurDataObject))]
		public plDataInsurCollection EmplData {
			get {
				if (this._EmplData == null) {
					this._EmplData = new plDataInsurCollection();
					this._EmplData.ParentObject = this;
					// The relation is named only by this literal and must match the relation on
					// the data.
					this._EmplData.RelationName = "plHeaderInsurplIDToplDataInsurplHeinIDRel";
					this._EmplData.DataObjectContext = this.DataObjectContext;
				}
				return this._EmplData;
			}
		}
		
		
		#region Properties
		public string ID {
			get {
				return GetRawValue<string>("plID");
			}
			set {
				SetRawValueString("plID", "ID", value);
			}
		}
		public string CompID {
			get {
				return GetRawValue<string>("plCompID");
			}
			set {
				SetRawValueString("plCompID", "CompID", value);
			}
		}
		public string AME {
			get {
				return GetRawValue<string>("plAME");
			}
			set {
				SetRawValueString("plAME", "AME", value);
			}
		}
		public string PeriID {
			get {
				return GetRawValue<string>("plPeriID");
			}
			set {
				SetRawValueString("plPeriID", "PeriID", value);
			}
		}
		public Int16? ExportedToFile {
			get {
				return GetRawValue<Int16?>("plExportedToFile");
			}
			set {
				SetRawValueNullable<Int16>("plExportedToFile", "ExportedToFile", value);
			}
		}
		public Int32? RevNum {
			get {
				return GetRawValue<Int32?>("plRevNum");
			}
			set {
				SetRawValueNullable<Int32>("plRevNum", "RevNum", value);
			}
		}
		public string CurrID {
			get {
				return GetRawValue<string>("plCurrID");
			}
			set {
				SetRawValueString("plCurrID", "CurrID", value);
			}
		}
		/// <summary>
		/// Each decimal setter stores the result of GetRoundedValue, keyed by the property name,
		/// not the raw value the caller assigned.
		/// </summary>
		public Decimal? TotalSalary {
			get {
				return GetRawValue<Decimal?>("plTotalSalary");
			}
			set {
				value = (Decimal?)GetRoundedValue(value, "TotalSalary");
				SetRawValueNullable<Decimal>("plTotalSalary", "TotalSalary", value);
			}
		}
		public Decimal? InsuredSalary {
			get {
				return GetRawValue<Decimal?>("plInsuredSalary");
			}
			set {
				value = (Decimal?)GetRoundedValue(value, "InsuredSalary");
				SetRawValueNullable<Decimal>("plInsuredSalary", "InsuredSalary", value);
			}
		}
		public Decimal? Contribution {
			get {
				return GetRawValue<Decimal?>("plContribution");
			}
			set {
				value = (Decimal?)GetRoundedValue(value, "Contribution");
				SetRawValueNullable<Decimal>("plContribution", "Contribution", value);
			}
		}
		public string PatyID {
			get {
				return GetRawValue<string>("plPatyID");
			}
			set {
				SetRawValueString("plPatyID", "PatyID", value);
			}
		}
		public Decimal? EmplContribution {
			get {
				return GetRawValue<Decimal?>("plEmplContribution");
			}
			set {
				value = (Decimal?)GetRoundedValue(value, "EmplContribution");
				SetRawValueNullable<Decimal>("plEmplContribution", "EmplContribution", value);
			}
		}
		#endregion


		#region Nullable Check
		/// <summary>
		/// Only ID, CompID, PeriID and RevNum are required. ExportedToFile, CurrID, PatyID and the
		/// amounts may be null.
		/// </summary>
		private bool CheckNull_ID() {
			return this.ID != null;
		}
		private bool CheckNull_CompID() {
			return this.CompID != null;
		}
		private bool CheckNull_PeriID() {
			return this.PeriID != null;
		}
		private bool CheckNull_RevNum() {
			return this.RevNum != null;
		}
		#endregion


		#region Size Check
		/// <summary>
		/// AME is the only length-limited field here: null passes and at most 10 characters are
		/// allowed.
		/// </summary>
		private bool CheckSize_AME() {
			return this.AME == null || this.AME.Length <= 10;
		}
		#endregion


        protected override List<slRule> CreateRules() {
            List<slRule> rules = base.CreateRules();

			/// Nullable Rules
			rules.Add(new SimpleRule("ID", "ID cannot be null", CheckNull_ID));
			rules.Add(new SimpleRule("CompID", "Company cannot be null", CheckNull_CompID));
			rules.Add(new SimpleRule("PeriID", "Period cannot be null", CheckNull_PeriID));
			rules.Add(new SimpleRule("RevNum", "Revision number cannot be null", CheckNull_RevNum));

			/// Size Rules
			rules.Add(new SimpleRule("AME", "AME exceeds the maximum length assigned", CheckSize_AME));

            return rules;
        }

        /// <summary>
        /// Sets only ID and RevNum. ExportedToFile and the amounts stay null, and CompID and PeriID
        /// must be set by the caller before their rules pass.
        /// </summary>
        public override void InitDefaultValues() {
            this.ID = NewGuid();
			this.RevNum = 1;
        }


        /// <summary>
        /// The virtual hook used by InitDefaultValues, and it returns the string form of
        /// slSys.NewGuid().
        /// </summary>
        public virtual string NewGuid() {
            return slSys.NewGuid().ToString();
        }



		public plHeaderInsurDataObject(DataRow row, slDataObjectContext dataObjectContext) : base(row, dataObjectContext) {
		}

		/// <summary>
		/// Stays null until the first EmplData get.
		/// </summary>
		plDataInsurCollection _EmplData;


	}
}
