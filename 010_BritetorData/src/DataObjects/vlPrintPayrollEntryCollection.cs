/*
 * Typed collection of print payroll entry rows for the vlPrintPayrollEntry table, each row a flat
 * record of period, payroll type and process, person, employment, company and currency fields. The
 * constructor fixes the item type. FillMetaData declares the field mappings and five lookup
 * relations that tie each entry to its wage, charge, other charge, time and total rows. The typed
 * members cast to and from vlPrintPayrollEntryDataObject around the base collection's untyped
 * calls. Unlike its child collections, it also exposes its data context through a typed property.
 */
namespace Britetor.Data.DataObjects
{
	public class vlPrintPayrollEntryCollection : DalreTix.Base.DataObjects.slDataObjectCollection
	{
		/// <summary>
		/// Stays null until DefaultView is first read, then holds the view that property returns.
		/// </summary>
		private DalreTix.Base.DataObjects.slBindingCollectionView<vlPrintPayrollEntryDataObject> _View;
		public vlPrintPayrollEntryCollection() : 
				base(typeof(vlPrintPayrollEntryDataObject))
		{
		}
		/// <summary>
		/// Casts the base DataObjectContext to the entry's own context type; a context of any other
		/// type makes this getter throw InvalidCastException.
		/// </summary>
		public virtual Britetor.Data.Structure.vlPrintPayrollEntryDataContext DataContext
		{
			get
			{
				return ((Britetor.Data.Structure.vlPrintPayrollEntryDataContext)(this.DataObjectContext));
			}
		}
		public override string TableName
		{
			get
			{
				return "vlPrintPayrollEntry";
			}
		}

		/// <summary>
		/// The attribute names the same item type that the constructor passes to the base.
		/// </summary>
		[DalreTix.Base.DataObjects.slTypedCollectionAttribute(typeof(vlPrintPayrollEntryDataObject))]
		public DalreTix.Base.DataObjects.slBindingCollectionView<vlPrintPayrollEntryDataObject> DefaultView
		{
			get
			{
				// On the first read a view over this collection is built. Later reads return that
				// same instance, so any state set on the view persists between reads.
				if ((this._View == null))
				{
					this._View = new DalreTix.Base.DataObjects.slBindingCollectionView<vlPrintPayrollEntryDataObject>(this);
				}
				return this._View;
			}
		}
		public virtual vlPrintPayrollEntryDataObject this[int index]
		{
			get
			{
				// The cast relies on every stored item being a vlPrintPayrollEntryDataObject;
				// anything else throws InvalidCastException.
				return ((vlPrintPayrollEntryDataObject)(base[index]));
			}
		}

		public int Add(vlPrintPayrollEntryDataObject value)
		{
			// Passes through whatever int the base AddItem returns; this wrapper only narrows the
			// accepted type.
			return this.AddItem(value);
		}

		public vlPrintPayrollEntryDataObject New()
		{
			// NewItem returns the base item type, so the result is cast back; this holds as long
			// as the base creates items of the type passed to the constructor.
			return ((vlPrintPayrollEntryDataObject)(this.NewItem()));
		}

		/// <summary>
		/// In this collection both names in every FieldMappings.Add call are identical, unlike
		/// vlPublicCatCollection, where the second name adds a prefix.
		/// </summary>
		protected override void FillMetaData(DalreTix.Base.DataObjects.DataObjectMetaData MetaData)
		{
			MetaData.FieldMappings.Add("PERIODMONTH", "PERIODMONTH");
			MetaData.FieldMappings.Add("PERIODYEAR", "PERIODYEAR");
			MetaData.FieldMappings.Add("PERIODDATEFROM", "PERIODDATEFROM");
			MetaData.FieldMappings.Add("PERIODDATETO", "PERIODDATETO");
			// PAYROLLTYPE, PAYROLLPROCESS and PAYROLLLEVEL each come as a triple: CODE, DESCR, and
			// a third field ending in PTYPE, PPROCESS or PLEVEL.
			MetaData.FieldMappings.Add("PAYROLLTYPECODE", "PAYROLLTYPECODE");
			MetaData.FieldMappings.Add("PAYROLLTYPEDESCR", "PAYROLLTYPEDESCR");
			MetaData.FieldMappings.Add("PAYROLLTYPEPTYPE", "PAYROLLTYPEPTYPE");
			MetaData.FieldMappings.Add("PAYROLLPROCESSCODE", "PAYROLLPROCESSCODE");
			MetaData.FieldMappings.Add("PAYROLLPROCESSDESCR", "PAYROLLPROCESSDESCR");
			MetaData.FieldMappings.Add("PAYROLLPROCESSPPROCESS", "PAYROLLPROCESSPPROCESS");
			MetaData.FieldMappings.Add("PAYROLLLEVELCODE", "PAYROLLLEVELCODE");
			MetaData.FieldMappings.Add("PAYROLLLEVELDESCR", "PAYROLLLEVELDESCR");
			MetaData.FieldMappings.Add("PAYROLLLEVELPLEVEL", "PAYROLLLEVELPLEVEL");
			MetaData.FieldMappings.Add("ATTEMPT", "ATTEMPT");
			MetaData.FieldMappings.Add("PAYMENTDATE", "PAYMENTDATE");
			MetaData.FieldMappings.Add("CONTACTCODE", "CONTACTCODE");
			MetaData.FieldMappings.Add("CONTRACTDESCR", "CONTRACTDESCR");
			// The PERSON fields run from here through PERSONMARITALSTATUS, interleaved with the
			// description fields COUNTRYDESCR, PREFDESCR, REGIONDESCR, TAXOFFICEDESCR,
			// NATIONALITYDESCR and CITIZENSHIPDESCR.
			MetaData.FieldMappings.Add("PERSONCODE", "PERSONCODE");
			MetaData.FieldMappings.Add("PERSONNAME", "PERSONNAME");
			MetaData.FieldMappings.Add("PERSONSURNAME", "PERSONSURNAME");
			MetaData.FieldMappings.Add("PERSONTIN", "PERSONTIN");
			MetaData.FieldMappings.Add("COUNTRYDESCR", "COUNTRYDESCR");
			MetaData.FieldMappings.Add("PREFDESCR", "PREFDESCR");
			MetaData.FieldMappings.Add("REGIONDESCR", "REGIONDESCR");
			MetaData.FieldMappings.Add("TAXOFFICEDESCR", "TAXOFFICEDESCR");
			MetaData.FieldMappings.Add("PERSONIDENTITYCARD", "PERSONIDENTITYCARD");
			MetaData.FieldMappings.Add("PERSONIDENTITYISSUEAUTH", "PERSONIDENTITYISSUEAUTH");
			MetaData.FieldMappings.Add("PERSONIDENTITYISSUEDATE", "PERSONIDENTITYISSUEDATE");
			MetaData.FieldMappings.Add("PERSONFATHERSNAME", "PERSONFATHERSNAME");
			MetaData.FieldMappings.Add("PERSONSPOUSENAME", "PERSONSPOUSENAME");
			MetaData.FieldMappings.Add("PERSONMAIDENNAME", "PERSONMAIDENNAME");
			MetaData.FieldMappings.Add("PERSONBIRTHPLACE", "PERSONBIRTHPLACE");
			MetaData.FieldMappings.Add("PERSONBIRTHDAY", "PERSONBIRTHDAY");
			MetaData.FieldMappings.Add("PERSONMOTHERNAME", "PERSONMOTHERNAME");
			MetaData.FieldMappings.Add("PERSONPASSPORT", "PERSONPASSPORT");
			MetaData.FieldMappings.Add("PERSONPASSPORTISSUEAUTH", "PERSONPASSPORTISSUEAUTH");
			MetaData.FieldMappings.Add("PERSONPASSPORTISSUEDATE", "PERSONPASSPORTISSUEDATE");
			MetaData.FieldMappings.Add("PERSONSTREET", "PERSONSTREET");
			MetaData.FieldMappings.Add("PERSONSTREETNUMBER", "PERSONSTREETNUMBER");
			MetaData.FieldMappings.Add("PERSONPOSTALCODE", "PERSONPOSTALCODE");
			MetaData.FieldMappings.Add("PERSONPHONE1", "PERSONPHONE1");
			MetaData.FieldMappings.Add("PERSONPHONE2", "PERSONPHONE2");
			MetaData.FieldMappings.Add("PERSONCELLPHONE", "PERSONCELLPHONE");
			MetaData.FieldMappings.Add("PERSONEMAIL", "PERSONEMAIL");
			MetaData.FieldMappings.Add("PERSONFAX", "PERSONFAX");
			MetaData.FieldMappings.Add("PERSONGENDER", "PERSONGENDER");
			MetaData.FieldMappings.Add("NATIONALITYDESCR", "NATIONALITYDESCR");
			MetaData.FieldMappings.Add("CITIZENSHIPDESCR", "CITIZENSHIPDESCR");
			MetaData.FieldMappings.Add("PERSONMARITALSTATUS", "PERSONMARITALSTATUS");
			// Fields from EMPLCODE through BANKDESCR form the employment part of the row, such as
			// hire and end dates, salary, position and payment kind.
			MetaData.FieldMappings.Add("EMPLCODE", "EMPLCODE");
			MetaData.FieldMappings.Add("EMPLDESCR", "EMPLDESCR");
			MetaData.FieldMappings.Add("HIREDATE", "HIREDATE");
			MetaData.FieldMappings.Add("EMPLENDDATE", "EMPLENDDATE");
			MetaData.FieldMappings.Add("PLDESCRIPTION", "PLDESCRIPTION");
			MetaData.FieldMappings.Add("EMPLACTIVE", "EMPLACTIVE");
			MetaData.FieldMappings.Add("PARALLELEMPL", "PARALLELEMPL");
			MetaData.FieldMappings.Add("POSITIONDESCR", "POSITIONDESCR");
			MetaData.FieldMappings.Add("PAYMENTTERMDESCR", "PAYMENTTERMDESCR");
			MetaData.FieldMappings.Add("EMPLSALARY", "EMPLSALARY");
			MetaData.FieldMappings.Add("EMPLOYMENTMODELDESCR", "EMPLOYMENTMODELDESCR");
			MetaData.FieldMappings.Add("PAYMENTKINDTYPE", "PAYMENTKINDTYPE");
			MetaData.FieldMappings.Add("PAYMENTKINDDESCR", "PAYMENTKINDDESCR");
			MetaData.FieldMappings.Add("BANKDESCR", "BANKDESCR");
			// The CMPS group has three fields, CMPSID, CMPSCOMPID and CMPSPRIMARY, that the CMPSPR
			// group below lacks.
			MetaData.FieldMappings.Add("CMPSID", "CMPSID");
			MetaData.FieldMappings.Add("CMPSCOMPID", "CMPSCOMPID");
			MetaData.FieldMappings.Add("CMPSPRIMARY", "CMPSPRIMARY");
			MetaData.FieldMappings.Add("CMPSCODE", "CMPSCODE");
			MetaData.FieldMappings.Add("CMPSDESCR", "CMPSDESCR");
			MetaData.FieldMappings.Add("CMPSPHONE1", "CMPSPHONE1");
			MetaData.FieldMappings.Add("CMPSPHONE2", "CMPSPHONE2");
			MetaData.FieldMappings.Add("CMPSFAX", "CMPSFAX");
			MetaData.FieldMappings.Add("CMPSEMAIL", "CMPSEMAIL");
			MetaData.FieldMappings.Add("CMPSURL", "CMPSURL");
			MetaData.FieldMappings.Add("CMPSSTREET", "CMPSSTREET");
			MetaData.FieldMappings.Add("CMPSSTRTNMBR", "CMPSSTRTNMBR");
			MetaData.FieldMappings.Add("CMPSPOSTALCODE", "CMPSPOSTALCODE");
			MetaData.FieldMappings.Add("CMPSTAXODESCR", "CMPSTAXODESCR");
			MetaData.FieldMappings.Add("CMPSPROFDESCR", "CMPSPROFDESCR");
			MetaData.FieldMappings.Add("CMPSREGNDESCR", "CMPSREGNDESCR");
			MetaData.FieldMappings.Add("CMPSPREFDESCR", "CMPSPREFDESCR");
			MetaData.FieldMappings.Add("CMPSCTRNDESCR", "CMPSCTRNDESCR");
			MetaData.FieldMappings.Add("COMPID", "COMPID");
			MetaData.FieldMappings.Add("COMPANYCODE", "COMPANYCODE");
			MetaData.FieldMappings.Add("COMPANYTITLE", "COMPANYTITLE");
			MetaData.FieldMappings.Add("COMPDISTVTITLE", "COMPDISTVTITLE");
			MetaData.FieldMappings.Add("COMPTIN", "COMPTIN");
			MetaData.FieldMappings.Add("COMPTAXODESCR", "COMPTAXODESCR");
			MetaData.FieldMappings.Add("COMPPROFDESCR", "COMPPROFDESCR");
			// Matches CMPSCODE through CMPSCTRNDESCR above, suffix for suffix and in the same
			// order, with fifteen fields in each group.
			MetaData.FieldMappings.Add("CMPSPRCODE", "CMPSPRCODE");
			MetaData.FieldMappings.Add("CMPSPRDESCR", "CMPSPRDESCR");
			MetaData.FieldMappings.Add("CMPSPRPHONE1", "CMPSPRPHONE1");
			MetaData.FieldMappings.Add("CMPSPRPHONE2", "CMPSPRPHONE2");
			MetaData.FieldMappings.Add("CMPSPRFAX", "CMPSPRFAX");
			MetaData.FieldMappings.Add("CMPSPREMAIL", "CMPSPREMAIL");
			MetaData.FieldMappings.Add("CMPSPRURL", "CMPSPRURL");
			MetaData.FieldMappings.Add("CMPSPRSTREET", "CMPSPRSTREET");
			MetaData.FieldMappings.Add("CMPSPRSTRTNMBR", "CMPSPRSTRTNMBR");
			MetaData.FieldMappings.Add("CMPSPRPOSTALCODE", "CMPSPRPOSTALCODE");
			MetaData.FieldMappings.Add("CMPSPRTAXODESCR", "CMPSPRTAXODESCR");
			MetaData.FieldMappings.Add("CMPSPRPROFDESCR", "CMPSPRPROFDESCR");
			MetaData.FieldMappings.Add("CMPSPRREGNDESCR", "CMPSPRREGNDESCR");
			MetaData.FieldMappings.Add("CMPSPRPREFDESCR", "CMPSPRPREFDESCR");
			MetaData.FieldMappings.Add("CMPSPRCTRNDESCR", "CMPSPRCTRNDESCR");
			// TRANSCURR and BOOKCURR each carry the same four fields, SYMBOL, DESCR, VALUEDECS and
			// PRICEDECS, so the two currencies are described in parallel.
			MetaData.FieldMappings.Add("TRANSCURRSYMBOL", "TRANSCURRSYMBOL");
			MetaData.FieldMappings.Add("TRANSCURRDESCR", "TRANSCURRDESCR");
			MetaData.FieldMappings.Add("TRANSCURRVALUEDECS", "TRANSCURRVALUEDECS");
			MetaData.FieldMappings.Add("TRANSCURRPRICEDECS", "TRANSCURRPRICEDECS");
			MetaData.FieldMappings.Add("BOOKCURRSYMBOL", "BOOKCURRSYMBOL");
			MetaData.FieldMappings.Add("BOOKCURRDESCR", "BOOKCURRDESCR");
			MetaData.FieldMappings.Add("BOOKCURRVALUEDECS", "BOOKCURRVALUEDECS");
			MetaData.FieldMappings.Add("BOOKCURRPRICEDECS", "BOOKCURRPRICEDECS");
			// ID comes late in this list rather than first as in the child collections. It is the
			// field that all five lookup relations below name on this side.
			MetaData.FieldMappings.Add("ID", "ID");
			MetaData.FieldMappings.Add("SPECIALITYDESCR", "SPECIALITYDESCR");
			// ROWNO and NUMOFROW are mapped as plain fields; nothing in this collection computes
			// or checks them.
			MetaData.FieldMappings.Add("ROWNO", "ROWNO");
			MetaData.FieldMappings.Add("NUMOFROW", "NUMOFROW");
			MetaData.FieldMappings.Add("COMMENTS", "COMMENTS");
			MetaData.FieldMappings.Add("SEPECOMMENTS", "SEPECOMMENTS");
			MetaData.FieldMappings.Add("ORGSTRCT", "ORGSTRCT");
			// Each relation gives a name, the child table, the field ID on this side, the field
			// PEDIID that every child collection maps, and the child collection's
			// assembly-qualified type name. Because that name is built with typeof, renaming a
			// child class keeps this string in step.
			MetaData.LookupRelations.Add(new DalreTix.Base.DataObjects.LookupRelation("Wage", "vlPrintPayrollEntryWage", "ID", "PEDIID", typeof(vlPrintPayrollEntryWageCollection).AssemblyQualifiedName));
			MetaData.LookupRelations.Add(new DalreTix.Base.DataObjects.LookupRelation("Charge", "vlPrintPayrollEntryCharge", "ID", "PEDIID", typeof(vlPrintPayrollEntryChargeCollection).AssemblyQualifiedName));
			// The table strings here equal the TableName each child collection returns, while the
			// relation names drop the vlPrintPayrollEntry prefix.
			MetaData.LookupRelations.Add(new DalreTix.Base.DataObjects.LookupRelation("OtherCharge", "vlPrintPayrollEntryOtherCharge", "ID", "PEDIID", typeof(vlPrintPayrollEntryOtherChargeCollection).AssemblyQualifiedName));
			MetaData.LookupRelations.Add(new DalreTix.Base.DataObjects.LookupRelation("Time", "vlPrintPayrollEntryTime", "ID", "PEDIID", typeof(vlPrintPayrollEntryTimeCollection).AssemblyQualifiedName));
			MetaData.LookupRelations.Add(new DalreTix.Base.DataObjects.LookupRelation("Total", "vlPrintPayrollEntryTotal", "ID", "PEDIID", typeof(vlPrintPayrollEntryTotalCollection).AssemblyQualifiedName));
		}
		
		/// <summary>
		/// Searches for the first object that matches the <see cref="T:System.Predicate"/>. Returns a strongly typed object.
		/// </summary>
        public vlPrintPayrollEntryDataObject Find(System.Predicate<vlPrintPayrollEntryDataObject> match)
		{
			// Delegates to the base generic Find; this overload spares callers the explicit type
			// argument.
			return this.Find<vlPrintPayrollEntryDataObject>(match);
		}
		
		/// <summary>
		/// Search for any objects matching the <see cref="T:System.Predicate"/>. Returns as a strongly typed list.
		/// </summary>
        public System.Collections.Generic.List<vlPrintPayrollEntryDataObject> FindAll(System.Predicate<vlPrintPayrollEntryDataObject> match)
		{
			return this.FindAll<vlPrintPayrollEntryDataObject>(match);
		}
	}
}
