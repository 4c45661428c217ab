/*
 * Holds the parameters of an OAED export run as one DataRow: period, user, workpost, company,
 * site, payment-date window, submit code and type. It also holds many optional code ranges, code
 * lists and date ranges that narrow the selection. The typed PayrollEvents collection is created
 * lazily and linked back to this object through a named relation on the child's plOAEDExpID
 * column. CreateRules checks that ten fields are not null and that fourteen string fields stay
 * within their length limits. Unlike the event objects, InitDefaultValues assigns nothing, so the
 * caller must set ID and the other required fields before validation can pass.
 */
using DalreTix.Base.DataObjects;
using DalreTix.Base;
using System;
using System.Collections.Generic;
using System.Data;

namespace Britetor.Data.DataObjects
{
    public class vlOAEDExportParamsDataObject : slDataObject
    {
        #region Members
        /// <summary>
        /// The backing field for PayrollEvents stays null until the property is first read.
        /// </summary>
        private vlOAEDExpPayEventCollection _PayrollEvents;
        #endregion //Members

        #region Constructors
        public vlOAEDExportParamsDataObject(DataRow row, slDataObjectContext dataObjectContext)
            : base(row, dataObjectContext)
        {
        }
        #endregion //Constructors

        #region Public Properties and Methods
        //ID
        public string ID
        {
            // Each property maps to a "pl"-prefixed column of the underlying row. The setter also
            // passes the property name to the base helper along with the column name.
            get { return GetRawValue<string>("plID"); }
            set { SetRawValueString("plID", "ID", value); }
        }
        //PeriID
        public string PeriID
        {
            get { return GetRawValue<string>("plPeriID"); }
            set { SetRawValueString("plPeriID", "PeriID", value); }
        }
        //PatyID
        public string PatyID
        {
            get { return GetRawValue<string>("plPatyID"); }
            set { SetRawValueString("plPatyID", "PatyID", value); }
        }
        //PaprID
        public string PaprID
        {
            get { return GetRawValue<string>("plPaprID"); }
            set { SetRawValueString("plPaprID", "PaprID", value); }
        }
        //PaleID
        public string PaleID
        {
            get { return GetRawValue<string>("plPaleID"); }
            set { SetRawValueString("plPaleID", "PaleID", value); }
        }
        //Attempt
        public short? Attempt
        {
            // Attempt is nullable, and no rule below checks it, so it may stay null.
            get { return GetRawValue<short?>("plAttempt"); }
            set { SetRawValueNullable<short>("plAttempt", "Attempt", value); }
        }
        //CodeFrom
        public string CodeFrom
        {
            // CodeFrom and CodeTo have only 50-character size rules. No rule requires them or
            // compares one with the other.
            get { return GetRawValue<string>("plCodeFrom"); }
            set { SetRawValueString("plCodeFrom", "CodeFrom", value); }
        }
        //CodeTo
        public string CodeTo
        {
            get { return GetRawValue<string>("plCodeTo"); }
            set { SetRawValueString("plCodeTo", "CodeTo", value); }
        }
        //Codes
        public string Codes
        {
            // Codes, like EmplCodes and ContCodes, is a single string column limited to 250
            // characters. No null rule applies to it.
            get { return GetRawValue<string>("plCodes"); }
            set { SetRawValueString("plCodes", "Codes", value); }
        }
        //PaymentDate
        public DateTime? PaymentDate
        {
            // No rule checks this PaymentDate. Only PayDateFrom and PayDateTo are required.
            get { return GetRawValue<DateTime?>("plPaymentDate"); }
            set { SetRawValueNullable<DateTime>("plPaymentDate", "PaymentDate", value); }
        }
        //UserID
        public string UserID
        {
            get { return GetRawValue<string>("plUserID"); }
            set { SetRawValueString("plUserID", "UserID", value); }
        }
        //WrpsID
        public string WrpsID
        {
            get { return GetRawValue<string>("plWrpsID"); }
            set { SetRawValueString("plWrpsID", "WrpsID", value); }
        }
        //Company
        public string Company
        {
            get { return GetRawValue<string>("plCompany"); }
            set { SetRawValueString("plCompany", "Company", value); }
        }
        //Site
        public string Site
        {
            get { return GetRawValue<string>("plSite"); }
            set { SetRawValueString("plSite", "Site", value); }
        }
        //EmplCodes
        public string EmplCodes
        {
            get { return GetRawValue<string>("plEmplCodes"); }
            set { SetRawValueString("plEmplCodes", "EmplCodes", value); }
        }
        //EmplCodeFrom
        public string EmplCodeFrom
        {
            get { return GetRawValue<string>("plEmplCodeFrom"); }
            set { SetRawValueString("plEmplCodeFrom", "EmplCodeFrom", value); }
        }
        //EmplCodeTo
        public string EmplCodeTo
        {
            get { return GetRawValue<string>("plEmplCodeTo"); }
            set { SetRawValueString("plEmplCodeTo", "EmplCodeTo", value); }
        }
        //ContCodes
        public string ContCodes
        {
            get { return GetRawValue<string>("plContCodes"); }
            set { SetRawValueString("plContCodes", "ContCodes", value); }
        }
        //ContCodeFrom
        public string ContCodeFrom
        {
            get { return GetRawValue<string>("plContCodeFrom"); }
            set { SetRawValueString("plContCodeFrom", "ContCodeFrom", value); }
        }
        //ContCodeTo
        public string ContCodeTo
        {
            get { return GetRawValue<string>("plContCodeTo"); }
            set { SetRawValueString("plContCodeTo", "ContCodeTo", value); }
        }
        //HireDateFrom
        public DateTime? HireDateFrom
        {
            // The HireDate, EndDate and PayDate pairs are separate columns. No rule here rejects a
            // From value that is later than its To.
            get { return GetRawValue<DateTime?>("plHireDateFrom"); }
            set { SetRawValueNullable<DateTime>("plHireDateFrom", "HireDateFrom", value); }
        }
        //HireDateTo
        public DateTime? HireDateTo
        {
            get { return GetRawValue<DateTime?>("plHireDateTo"); }
            set { SetRawValueNullable<DateTime>("plHireDateTo", "HireDateTo", value); }
        }
        //EndDateFrom
        public DateTime? EndDateFrom
        {
            get { return GetRawValue<DateTime?>("plEndDateFrom"); }
            set { SetRawValueNullable<DateTime>("plEndDateFrom", "EndDateFrom", value); }
        }
        //EndDateTo
        public DateTime? EndDateTo
        {
            get { return GetRawValue<DateTime?>("plEndDateTo"); }
            set { SetRawValueNullable<DateTime>("plEndDateTo", "EndDateTo", value); }
        }
        //PaevID
        public string PaevID
        {
            // PaevID has no rule in this class, even though the event objects require their own
            // PaevID.
            get { return GetRawValue<string>("plPaevID"); }
            set { SetRawValueString("plPaevID", "PaevID", value); }
        }
        //EmplModels
        public string EmplModels
        {
            get { return GetRawValue<string>("plEmplModels"); }
            set { SetRawValueString("plEmplModels", "EmplModels", value); }
        }
        //PatmIDs
        public string PatmIDs
        {
            get { return GetRawValue<string>("plPatmIDs"); }
            set { SetRawValueString("plPatmIDs", "PatmIDs", value); }
        }
        //PayDateFrom
        public DateTime? PayDateFrom
        {
            get { return GetRawValue<DateTime?>("plPayDateFrom"); }
            set { SetRawValueNullable<DateTime>("plPayDateFrom", "PayDateFrom", value); }
        }
        //PayDateTo
        public DateTime? PayDateTo
        {
            get { return GetRawValue<DateTime?>("plPayDateTo"); }
            set { SetRawValueNullable<DateTime>("plPayDateTo", "PayDateTo", value); }
        }
        //EnableLog
        public short? EnableLog
        {
            // EnableLog and CleanWages are nullable and carry no rule, so a null is valid for
            // both.
            get { return GetRawValue<short?>("plEnableLog"); }
            set { SetRawValueNullable<short>("plEnableLog", "EnableLog", value); }
        }
        //CleanWages
        public decimal? CleanWages
        {
            get { return GetRawValue<decimal?>("plCleanWages"); }
            set { SetRawValueNullable<decimal>("plCleanWages", "CleanWages", value); }
        }
        //EmplIDs
        public string EmplIDs
        {
            get { return GetRawValue<string>("plEmplIDs"); }
            set { SetRawValueString("plEmplIDs", "EmplIDs", value); }
        }
        //Path
        public string Path
        {
            get { return GetRawValue<string>("plPath"); }
            set { SetRawValueString("plPath", "Path", value); }
        }
        //SubmitCode
        public string SubmitCode
        {
            get { return GetRawValue<string>("plSubmitCode"); }
            set { SetRawValueString("plSubmitCode", "SubmitCode", value); }
        }
        //Type
        public TypeEnum? Type
        {
            // The getter converts the stored column through GetRawValueEnum using
            // typeof(TypeEnum). The setter stores the nullable enum, and a null is then caught by
            // CheckNull_Type.
            get { return GetRawValueEnum<TypeEnum?>(typeof(TypeEnum), "plType"); }
            set { SetRawValueNullable<TypeEnum>("plType", "Type", value); }
        }
        /// <summary>
        /// PayrollEvents
        /// </summary>
        [slTypedCollection(typeof(vlOAEDExpPayEventDataObject))]
        public vlOAEDExpPayEventCollection PayrollEvents
        {
            get
            {
                // The collection is built on the first read only. Later reads return the same
                // instance, so children added through it stay attached to this object.
                if (_PayrollEvents == null)
                {
                    _PayrollEvents = new vlOAEDExpPayEventCollection();
                    // The parent and the relation name tie the collection to this object. The
                    // relation name pairs this object's plID with the child's plOAEDExpID.
                    _PayrollEvents.ParentObject = this;
                    _PayrollEvents.RelationName = "vlOAEDExportParamsplIDTovlOAEDExpPayEventplOAEDExpIDRel";
                    // The context is copied from this object at the time of the first read. If
                    // DataObjectContext is reassigned afterwards, this line is not run again.
                    _PayrollEvents.DataObjectContext = DataObjectContext;
                }
                return _PayrollEvents;
            }
        }
        #endregion //Public Properties and Methods

        #region Validation Rules
        private bool CheckNull_ID()
        {
            return ID != null;
        }
        private bool CheckNull_PeriID()
        {
            return PeriID != null;
        }
        private bool CheckNull_UserID()
        {
            return UserID != null;
        }
        private bool CheckNull_WrpsID()
        {
            return WrpsID != null;
        }
        private bool CheckNull_Company()
        {
            return Company != null;
        }
        private bool CheckNull_Site()
        {
            return Site != null;
        }
        private bool CheckNull_PayDateFrom()
        {
            return PayDateFrom != null;
        }
        private bool CheckNull_PayDateTo()
        {
            return PayDateTo != null;
        }
        private bool CheckNull_SubmitCode()
        {
            return SubmitCode != null;
        }
        private bool CheckNull_Type()
        {
            return Type != null;
        }
        /// <summary>
        /// Each size check treats null as passing, so it only limits values that are present. For
        /// example, a CodeFrom of 50 characters passes and one of 51 fails.
        /// </summary>
        private bool CheckSize_CodeFrom()
        {
            return CodeFrom == null || CodeFrom.Length <= 50;
        }
        private bool CheckSize_CodeTo()
        {
            return CodeTo == null || CodeTo.Length <= 50;
        }
        private bool CheckSize_Codes()
        {
            return Codes == null || Codes.Length <= 250;
        }
        private bool CheckSize_EmplCodes()
        {
            return EmplCodes == null || EmplCodes.Length <= 250;
        }
        private bool CheckSize_EmplCodeFrom()
        {
            return EmplCodeFrom == null || EmplCodeFrom.Length <= 50;
        }
        private bool CheckSize_EmplCodeTo()
        {
            return EmplCodeTo == null || EmplCodeTo.Length <= 50;
        }
        private bool CheckSize_ContCodes()
        {
            return ContCodes == null || ContCodes.Length <= 250;
        }
        private bool CheckSize_ContCodeFrom()
        {
            return ContCodeFrom == null || ContCodeFrom.Length <= 50;
        }
        private bool CheckSize_ContCodeTo()
        {
            return ContCodeTo == null || ContCodeTo.Length <= 50;
        }
        private bool CheckSize_EmplModels()
        {
            // EmplModels and EmplIDs allow up to 4000 characters and PatmIDs up to 2000. These are
            // the widest limits in the class, for text that holds several entries.
            return EmplModels == null || EmplModels.Length <= 4000;
        }
        private bool CheckSize_PatmIDs()
        {
            return PatmIDs == null || PatmIDs.Length <= 2000;
        }
        private bool CheckSize_EmplIDs()
        {
            return EmplIDs == null || EmplIDs.Length <= 4000;
        }
        private bool CheckSize_Path()
        {
            return Path == null || Path.Length <= 250;
        }
        private bool CheckSize_SubmitCode()
        {
            // SubmitCode is the only field with both a null rule and a size rule. A missing value
            // is therefore reported once and a value over 50 characters once.
            return SubmitCode == null || SubmitCode.Length <= 50;
        }
        #endregion //Validation Rules

        protected override List<slRule> CreateRules()
        {
            // The list starts from the base rules, so the ten not-null rules and fourteen size
            // rules below are appended after the inherited ones.
            List<slRule> list = base.CreateRules();
            //ID: not null
            list.Add(new SimpleRule("ID", "ID cannot be null", CheckNull_ID));
            //PeriID: not null
            list.Add(new SimpleRule("PeriID", "Period cannot be null", CheckNull_PeriID));
            //UserID: not null
            list.Add(new SimpleRule("UserID", "User cannot be null", CheckNull_UserID));
            //WrpsID: not null
            list.Add(new SimpleRule("WrpsID", "Workpost cannot be null", CheckNull_WrpsID));
            //Company: not null
            list.Add(new SimpleRule("Company", "Company cannot be null", CheckNull_Company));
            //Site: not null
            list.Add(new SimpleRule("Site", "Site cannot be null", CheckNull_Site));
            //PayDateFrom: not null
            list.Add(new SimpleRule("PayDateFrom", "Payment date from cannot be null", CheckNull_PayDateFrom));
            //PayDateTo: not null
            list.Add(new SimpleRule("PayDateTo", "Payment date to cannot be null", CheckNull_PayDateTo));
            //SubmitCode: not null
            list.Add(new SimpleRule("SubmitCode", "Submittance code cannot be null", CheckNull_SubmitCode));
            //Type: not null
            list.Add(new SimpleRule("Type", "Type cannot be null", CheckNull_Type));
            //CodeFrom: Size
            list.Add(new SimpleRule("CodeFrom", "CodeFrom exceeds the maximum length assigned", CheckSize_CodeFrom));
            //CodeTo: Size
            list.Add(new SimpleRule("CodeTo", "CodeTo exceeds the maximum length assigned", CheckSize_CodeTo));
            //Codes: Size
            list.Add(new SimpleRule("Codes", "Codes exceeds the maximum length assigned", CheckSize_Codes));
            //EmplCodes: Size
            list.Add(new SimpleRule("EmplCodes", "EmplCodes exceeds the maximum length assigned", CheckSize_EmplCodes));
            //EmplCodeFrom: Size
            list.Add(new SimpleRule("EmplCodeFrom", "EmplCodeFrom exceeds the maximum length assigned", CheckSize_EmplCodeFrom));
            //EmplCodeTo: Size
            list.Add(new SimpleRule("EmplCodeTo", "EmplCodeTo exceeds the maximum length assigned", CheckSize_EmplCodeTo));
            //ContCodes: Size
            list.Add(new SimpleRule("ContCodes", "ContCodes exceeds the maximum length assigned", CheckSize_ContCodes));
            //ContCodeFrom: Size
            list.Add(new SimpleRule("ContCodeFrom", "ContCodeFrom exceeds the maximum length assigned", CheckSize_ContCodeFrom));
            //ContCodeTo: Size
            list.Add(new SimpleRule("ContCodeTo", "ContCodeTo exceeds the maximum length assigned", CheckSize_ContCodeTo));
            //EmplModels: Size
            list.Add(new SimpleRule("EmplModels", "EmplModels exceeds the maximum length assigned", CheckSize_EmplModels));
            //PatmIDs: Size
            list.Add(new SimpleRule("PatmIDs", "PatmIDs exceeds the maximum length assigned", CheckSize_PatmIDs));
            //EmplIDs: Size
            list.Add(new SimpleRule("EmplIDs", "EmplIDs exceeds the maximum length assigned", CheckSize_EmplIDs));
            //Path: Size
            list.Add(new SimpleRule("Path", "Path exceeds the maximum length assigned", CheckSize_Path));
            //SubmitCode: Size
            list.Add(new SimpleRule("SubmitCode", "SubmitCode exceeds the maximum length assigned", CheckSize_SubmitCode));
            // The rules come back in insertion order: not-null rules first, then size rules, each
            // tied to its property name and message.
            return list;
        }

        /// <summary>
        /// Initializes the default values
        /// </summary>
        public override void InitDefaultValues()
        {
        }

        /// <summary>
        /// Returns the string form of slSys.NewGuid(). It is virtual, so a subclass can supply
        /// another value. InitDefaultValues in this class does not call it.
        /// </summary>
        public virtual string NewGuid()
        {
            return slSys.NewGuid().ToString();
        }

        #region Enums

        /// <summary>
        /// The values start at 1, and no member is 0. A value of default(TypeEnum) is therefore not
        /// one of the named members.
        /// </summary>
        public enum TypeEnum : int
        {
            /// <summary>
            /// RegPayroll(1)
            /// </summary>
            RegPayroll = 1,
            /// <summary>
            /// ChristBen(2)
            /// </summary>
            ChristBen = 2,
            /// <summary>
            /// EastBen(3)
            /// </summary>
            EastBen = 3,
            /// <summary>
            /// VacBen(4)
            /// </summary>
            VacBen = 4,
            /// <summary>
            /// AddFee(5)
            /// </summary>
            AddFee = 5,
            /// <summary>
            /// RetroSal(6)
            /// </summary>
            RetroSal = 6,
            /// <summary>
            /// RetroCha(7)
            /// </summary>
            RetroCha = 7,
            /// <summary>
            /// CorrState(8)
            /// </summary>
            CorrState = 8
        }
      
        #endregion
    }
}
