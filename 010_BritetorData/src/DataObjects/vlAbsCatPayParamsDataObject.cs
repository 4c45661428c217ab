/*
 * Wraps one compensation-parameters data row as a typed object. Scalar properties map to
 * "pl"-prefixed columns, CompKind converts its column to and from CompKindEnum, and Categories
 * lazily exposes the related vlAbsCatPayCategoriesDataObject rows through a named schema relation.
 * CreateRules requires ID, CompKind, PeriID, UserID and WrkpID and caps Code at 150 characters.
 * The remaining properties carry no rules and may stay null. InitDefaultValues assigns a new ID
 * and sets LeaveToBePaid as the kind.
 */
using System;
using System.Data;
using System.Collections.Generic;

using DalreTix.Base;
using DalreTix.Base.DataObjects;

namespace Britetor.Data.DataObjects
{
	/// <summary>
	/// Strongly typed vlAbsCatPayParams Data Object
	/// </summary>
	public class vlAbsCatPayParamsDataObject : slDataObject
	{
		// Constructors
		public vlAbsCatPayParamsDataObject(DataRow row, slDataObjectContext dataObjectContext)
			: base(row, dataObjectContext)
		{
		}
		
		// Enums
		public enum CompKindEnum
		{
			/// <summary>
			/// The explicit values 1 to 4 pin each member's number. Renumbering a member changes
			/// what any stored number maps to, while adding members with new numbers leaves the
			/// existing ones intact.
			/// </summary>
			CompLeave = 1,
			LeaveToBePaid = 2,
			LeaveToBePaidE = 3,
			LeaveSeason = 4,
		}
		
		public string ID
		{
			get {
				return GetRawValue<string>("plID");
			}
			set {
				SetRawValueString("plID", "ID", value);
			}
		}
		
		/// <summary>
		/// The getter passes typeof(CompKindEnum) so the base helper can convert the raw column
		/// into the nullable enum. Assigning null goes through the nullable setter.
		/// </summary>
		public CompKindEnum? CompKind
		{
			get {
				return GetRawValueEnum<CompKindEnum?>(typeof(CompKindEnum), "plCompKind");
			}
			set {
				SetRawValueNullable<CompKindEnum>("plCompKind", "CompKind", value);
			}
		}
		
		public string PeriID
		{
			get {
				return GetRawValue<string>("plPeriID");
			}
			set {
				SetRawValueString("plPeriID", "PeriID", value);
			}
		}
		
		public string UserID
		{
			get {
				return GetRawValue<string>("plUserID");
			}
			set {
				SetRawValueString("plUserID", "UserID", value);
			}
		}
		
		public string WrkpID
		{
			get {
				return GetRawValue<string>("plWrkpID");
			}
			set {
				SetRawValueString("plWrkpID", "WrkpID", value);
			}
		}
		
		/// <summary>
		/// Balance and BalToPay are nullable decimals with no rules, so this class accepts null for
		/// both.
		/// </summary>
		public decimal? Balance
		{
			get {
				return GetRawValue<decimal?>("plBalance");
			}
			set {
				SetRawValueNullable<decimal>("plBalance", "Balance", value);
			}
		}
		
		public decimal? BalToPay
		{
			get {
				return GetRawValue<decimal?>("plBalToPay");
			}
			set {
				SetRawValueNullable<decimal>("plBalToPay", "BalToPay", value);
			}
		}
		
		public string EmplID
		{
			get {
				return GetRawValue<string>("plEmplID");
			}
			set {
				SetRawValueString("plEmplID", "EmplID", value);
			}
		}
		
		/// <summary>
		/// StartDate, EndDate and HireDate are independent nullable columns; no rule here compares
		/// or requires them.
		/// </summary>
		public DateTime? EndDate
		{
			get {
				return GetRawValue<DateTime?>("plEndDate");
			}
			set {
				SetRawValueNullable<DateTime>("plEndDate", "EndDate", value);
			}
		}
		
		public string Reason
		{
			get {
				return GetRawValue<string>("plReason");
			}
			set {
				SetRawValueString("plReason", "Reason", value);
			}
		}
		
		public short? CalcGifts
		{
			get {
				return GetRawValue<short?>("plCalcGifts");
			}
			set {
				SetRawValueNullable<short>("plCalcGifts", "CalcGifts", value);
			}
		}
		
		public DateTime? StartDate
		{
			get {
				return GetRawValue<DateTime?>("plStartDate");
			}
			set {
				SetRawValueNullable<DateTime>("plStartDate", "StartDate", value);
			}
		}
		
		public DateTime? HireDate
		{
			get {
				return GetRawValue<DateTime?>("plHireDate");
			}
			set {
				SetRawValueNullable<DateTime>("plHireDate", "HireDate", value);
			}
		}
		
		public string Code
		{
			get {
				return GetRawValue<string>("plCode");
			}
			set {
				SetRawValueString("plCode", "Code", value);
			}
		}
		
		public string CompID
		{
			get {
				return GetRawValue<string>("plCompID");
			}
			set {
				SetRawValueString("plCompID", "CompID", value);
			}
		}
		
		public string CmpsID
		{
			get {
				return GetRawValue<string>("plCmpsID");
			}
			set {
				SetRawValueString("plCmpsID", "CmpsID", value);
			}
		}
		
		public short? KeepWork
		{
			get {
				return GetRawValue<short?>("plKeepWork");
			}
			set {
				SetRawValueNullable<short>("plKeepWork", "KeepWork", value);
			}
		}
		
		/// <summary>
		/// Backing field that stays null until Categories is first read.
		/// </summary>
		private vlAbsCatPayCategoriesCollection _Categories;
		[slTypedCollection(typeof(vlAbsCatPayCategoriesDataObject))]
		public vlAbsCatPayCategoriesCollection Categories
		{
			// Created once on the first read and then reused. It takes this object as parent and
			// keeps the data object context current at that first read.
			get {
				if (_Categories == null) {
					_Categories = new vlAbsCatPayCategoriesCollection();
					_Categories.ParentObject = this;
					// Name of the relation object on Schema
					_Categories.RelationName = "vlAbsCatPayParamsplIDTovlAbsCatPayCategoriesplAbsCPayIDRel";
					_Categories.DataObjectContext = DataObjectContext;
				}
				return _Categories;
			}
		}
		
		// Rule functions
		private bool CheckNull_ID()
		{
			return (ID != null);
		}

		/// <summary>
		/// Comparing the nullable enum with null is the same test as HasValue.
		/// </summary>
		private bool CheckNull_CompKind()
		{
			return (CompKind != null);
		}

		private bool CheckNull_PeriID()
		{
			return (PeriID != null);
		}

		private bool CheckNull_UserID()
		{
			return (UserID != null);
		}

		private bool CheckNull_WrkpID()
		{
			return (WrkpID != null);
		}

		
		// Size functions
		private bool CheckSize_Code()
		{
// may be null, otherwise smaller or equal to the max length
  return (Code == null || Code.Length <= 150);
		}

		
		/// <summary>
		/// The null rules come first, then the only length rule. Code itself is optional: null
		/// passes, 150 characters pass and 151 fail.
		/// </summary>
		protected override List<slRule> CreateRules() {
			var result = base.CreateRules();
			
			result.Add(new SimpleRule("ID", "ID cannot be null", CheckNull_ID));
			result.Add(new SimpleRule("CompKind", "Compensation kind cannot be null", CheckNull_CompKind));
			result.Add(new SimpleRule("PeriID", "pERIOD cannot be null", CheckNull_PeriID));
			result.Add(new SimpleRule("UserID", "UserID cannot be null", CheckNull_UserID));
			result.Add(new SimpleRule("WrkpID", "WrkpID cannot be null", CheckNull_WrkpID));
			result.Add(new SimpleRule("Code", "Code exceeds the maximum length assigned", CheckSize_Code));
		
			return result;
		}
		
		/// <summary>
		/// The CompKind default of LeaveToBePaid (value 2) satisfies its null rule. PeriID, UserID
		/// and WrkpID stay null and fail until the caller sets them.
		/// </summary>
		public override void InitDefaultValues()
		{
			ID = NewGuid();
			CompKind = CompKindEnum.LeaveToBePaid;
		}
		
		/// <summary>
		/// Virtual, so a subclass can change how InitDefaultValues builds the ID.
		/// </summary>
		public virtual string NewGuid()
		{
			return slSys.NewGuid().ToString();
		}
	}
}
