#pragma warning disable 1591

namespace Britetor.Data.DataObjects
{
	using System;
	using DalreTix.Base.DataObjects;

	public class plInsuranceDataAPDCollection : slDataObjectCollection
	{
		/// <summary>
		/// Cached view; it stays null until DefaultView is first read and nothing here resets it
		/// afterwards.
		/// </summary>
		private slBindingCollectionView<plInsuranceDataAPDDataObject> _View;
		public plInsuranceDataAPDCollection() : 
				base(typeof(plInsuranceDataAPDDataObject))
		{
		}
		
		public override string TableName
		{
			get
			{
				return "plInsuranceDataAPD";
			}
		}
		
		[slTypedCollectionAttribute(typeof(plInsuranceDataAPDDataObject))]
		public slBindingCollectionView<plInsuranceDataAPDDataObject> DefaultView
		{
			get
			{
				// The null check makes the view lazy: the first read builds it around this
				// collection, and later reads return that same instance.
				if ((this._View == null))
				{
						this._View = new slBindingCollectionView<plInsuranceDataAPDDataObject>(this);
				}
				return _View;
			}
		}
		
		public virtual plInsuranceDataAPDDataObject this[System.Int32 index]
		{
			get
			{
				// This is an explicit cast, so an item that is not a plInsuranceDataAPDDataObject
				// throws InvalidCastException instead of coming back as null.
				return ((plInsuranceDataAPDDataObject)(base[index]));
			}
		}
		
		public int Add(plInsuranceDataAPDDataObject value)
		{
			// Hands the item to the base AddItem and returns its int result unchanged.
			return this.AddItem(value);
		}
		
		public plInsuranceDataAPDDataObject New()
		{
			// The base NewItem builds the item; the cast only narrows it to this collection's item
			// type.
			return ((plInsuranceDataAPDDataObject)(this.NewItem()));
		}
		
		protected override void FillMetaData(DalreTix.Base.DataObjects.DataObjectMetaData MetaData)
		{
			// Each pair maps a property name to the same name with the pl prefix, for example ID
			// to plID.
			MetaData.FieldMappings.Add("ID", "plID");
			MetaData.FieldMappings.Add("EAPDID", "plEAPDID");
			MetaData.FieldMappings.Add("SiteInsuranceCode", "plSiteInsuranceCode");
			MetaData.FieldMappings.Add("AcncID", "plAcncID");
			MetaData.FieldMappings.Add("AcncCode", "plAcncCode");
			MetaData.FieldMappings.Add("FullTime", "plFullTime");
			MetaData.FieldMappings.Add("AllWorkingDays", "plAllWorkingDays");
			MetaData.FieldMappings.Add("Sundays", "plSundays");
			MetaData.FieldMappings.Add("SpncID", "plSpncID");
			MetaData.FieldMappings.Add("SpncCode", "plSpncCode");
			MetaData.FieldMappings.Add("SpicID", "plSpicID");
			MetaData.FieldMappings.Add("SpicCode", "plSpicCode");
			MetaData.FieldMappings.Add("CcncID", "plCcncID");
			MetaData.FieldMappings.Add("CcncCode", "plCcncCode");
			MetaData.FieldMappings.Add("PeriodMonth", "plPeriodMonth");
			MetaData.FieldMappings.Add("PeriodYear", "plPeriodYear");
			MetaData.FieldMappings.Add("EmplStartDate", "plEmplStartDate");
			MetaData.FieldMappings.Add("EmplEndDate", "plEmplEndDate");
			MetaData.FieldMappings.Add("WakiID", "plWakiID");
			MetaData.FieldMappings.Add("WakiIDCode", "plWakiIDCode");
			// A numeric property gets a DecimalMappings entry just before its FieldMappings entry.
			// InsuredDays has its own descriptor, while the entries from DailyWage to PaidCharges
			// that have one all share a single descriptor string.
			MetaData.DecimalMappings.Add("InsuredDays", "pl:#:da");
			MetaData.FieldMappings.Add("InsuredDays", "plInsuredDays");
			MetaData.DecimalMappings.Add("DailyWage", "!:va:CurrID:gxCurrency:ValueDecs");
			MetaData.FieldMappings.Add("DailyWage", "plDailyWage");
			MetaData.DecimalMappings.Add("Wages", "!:va:CurrID:gxCurrency:ValueDecs");
			MetaData.FieldMappings.Add("Wages", "plWages");
			MetaData.DecimalMappings.Add("EmployeeCharge", "!:va:CurrID:gxCurrency:ValueDecs");
			MetaData.FieldMappings.Add("EmployeeCharge", "plEmployeeCharge");
			MetaData.DecimalMappings.Add("EmployerCharge", "!:va:CurrID:gxCurrency:ValueDecs");
			MetaData.FieldMappings.Add("EmployerCharge", "plEmployerCharge");
			MetaData.DecimalMappings.Add("TotalCharge", "!:va:CurrID:gxCurrency:ValueDecs");
			MetaData.FieldMappings.Add("TotalCharge", "plTotalCharge");
			MetaData.DecimalMappings.Add("EmployeeSubsidyM", "!:va:CurrID:gxCurrency:ValueDecs");
			MetaData.FieldMappings.Add("EmployeeSubsidyM", "plEmployeeSubsidyM");
			// EmployerSubsidyP gets only a column mapping, unlike EmployeeSubsidyM before it and
			// EmployerSubsidyM after it.
			MetaData.FieldMappings.Add("EmployerSubsidyP", "plEmployerSubsidyP");
			MetaData.DecimalMappings.Add("EmployerSubsidyM", "!:va:CurrID:gxCurrency:ValueDecs");
			MetaData.FieldMappings.Add("EmployerSubsidyM", "plEmployerSubsidyM");
			MetaData.DecimalMappings.Add("PaidCharges", "!:va:CurrID:gxCurrency:ValueDecs");
			MetaData.FieldMappings.Add("PaidCharges", "plPaidCharges");
			MetaData.FieldMappings.Add("ForNextMonth", "plForNextMonth");
			MetaData.FieldMappings.Add("ApdID", "plApdID");
			MetaData.FieldMappings.Add("ExecSscoID", "plExecSscoID");
			MetaData.FieldMappings.Add("ExecSscoCode", "plExecSscoCode");
			MetaData.FieldMappings.Add("ExecSscoDescr", "plExecSscoDescr");
			MetaData.FieldMappings.Add("NumThreeYear", "plNumThreeYear");
			MetaData.FieldMappings.Add("DayReviews", "plDayReviews");
			MetaData.FieldMappings.Add("PhaseIkaID", "plPhaseIkaID");
			MetaData.FieldMappings.Add("PhaseIkaCode", "plPhaseIkaCode");
			// CurrID is mapped as an ordinary column, and the shared decimal descriptor above also
			// names CurrID.
			MetaData.FieldMappings.Add("CurrID", "plCurrID");
			MetaData.FieldMappings.Add("SciiID", "plSciiID");
		}
		
		/// <summary>
		/// Method to Find a DataObject
		/// from the Collection object. </summary>
		/// <param name="match"> Delegate which matches the
		/// object that is required. </param>
		public plInsuranceDataAPDDataObject Find(System.Predicate<plInsuranceDataAPDDataObject> match)
		{
			// If the base returns null when nothing matches, the cast passes null through to the
			// caller.
			return ((plInsuranceDataAPDDataObject)(base.Find(match)));
		}
		
		/// <summary>
		/// Method to FindAll DataObjects
		/// from the Collection object. </summary>
		/// <param name="match"> Delegate which matches the
		/// objects that are required. </param>
		public System.Collections.Generic.List<plInsuranceDataAPDDataObject> FindAll(System.Predicate<plInsuranceDataAPDDataObject> match)
		{
			// The cast works only if the base returns an actual List of this item type. Any other
			// list object throws InvalidCastException, while null passes through.
			return ((System.Collections.Generic.List<plInsuranceDataAPDDataObject>)(base.FindAll(match)));
		}
	}
}
#pragma warning restore 1591
