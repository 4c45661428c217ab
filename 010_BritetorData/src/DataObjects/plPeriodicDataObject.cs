/*
 * Wraps one DataRow as a typed periodic record: every property reads and writes a column named
 * with a "pl" prefix through the base-class raw-value helpers, passing both the column name and
 * the property name. The two decimal exchange-rate setters round the value before storing it.
 * Child relations are exposed as typed collections created lazily on first access and bound to
 * this object as parent, a relation name and the shared data object context. CreateRules extends
 * the inherited rule list with null checks and length limits that read the current property values
 * when evaluated, and InitDefaultValues seeds the identifier, revision and status flags for a new
 * record.
 */
using System;
using System.Data;
using System.Collections.Generic;
using DalreTix.Base;
using DalreTix.Base.DataObjects;


namespace Britetor.Data.DataObjects
{
/// <summary>
/// Data object for one periodic row; the property region maps columns, the private region holds the
/// rule predicates, and the override region supplies rules and defaults.
/// </summary>
public class plPeriodicDataObject : slDataObject
{
/// <summary>
/// Only hands the row and context to the base; the child collections below are not built here but
/// on first access to each relation property.
/// </summary>
public plPeriodicDataObject(DataRow row, slDataObjectContext dataObjectContext):
	base(row, dataObjectContext){}
    
    #region Properties


        
    
    /// <summary>
    /// Backed by column plID; the setter passes the column name and the property name "ID" to the
    /// base helper. InitDefaultValues fills it with a string from NewGuid.
    /// </summary>
    public System.String ID 
    {
        get
        {
            return this.GetRawValue<System.String>("plID"); 
        }
        set
        {
            this.SetRawValueString("plID", "ID", value);
        }
    }
    
    /// <summary>
    /// The nullable type lets the revision be absent at any time; the setter does not reject null,
    /// and only the RevNum rule in CreateRules flags it when rules are evaluated. InitDefaultValues
    /// starts it at 1.
    /// </summary>
    public System.Int32 ? RevNum 
    {
        get
        {
            return this.GetRawValue<System.Int32 ?>("plRevNum"); 
        }
        set
        {
            this.SetRawValueNullable<System.Int32>("plRevNum", "RevNum", value);
        }
    }
    
    /// <summary>
    /// Required by the PeriID rule; reference properties like this pass their null check with any
    /// non-null string, empty included.
    /// </summary>
    public System.String PeriID 
    {
        get
        {
            return this.GetRawValue<System.String>("plPeriID"); 
        }
        set
        {
            this.SetRawValueString("plPeriID", "PeriID", value);
        }
    }
    
    /// <summary>
    /// Nullable year, required by rule; no range is checked, so any Int32 value passes validation
    /// here.
    /// </summary>
    public System.Int32 ? PeriodYear 
    {
        get
        {
            return this.GetRawValue<System.Int32 ?>("plPeriodYear"); 
        }
        set
        {
            this.SetRawValueNullable<System.Int32>("plPeriodYear", "PeriodYear", value);
        }
    }
    
    /// <summary>
    /// Required by rule; its message calls this the payroll type, separate from the free-text
    /// PayrollType property below.
    /// </summary>
    public System.String PatyID 
    {
        get
        {
            return this.GetRawValue<System.String>("plPatyID"); 
        }
        set
        {
            this.SetRawValueString("plPatyID", "PatyID", value);
        }
    }
    
    /// <summary>
    /// Required by rule; its message calls this the payroll process, separate from the
    /// length-limited PayrollProcess property.
    /// </summary>
    public System.String PaprID 
    {
        get
        {
            return this.GetRawValue<System.String>("plPaprID"); 
        }
        set
        {
            this.SetRawValueString("plPaprID", "PaprID", value);
        }
    }
    
    /// <summary>
    /// Required by rule; its message calls this the payroll level, separate from the length-limited
    /// PayrollLevel property.
    /// </summary>
    public System.String PaleID 
    {
        get
        {
            return this.GetRawValue<System.String>("plPaleID"); 
        }
        set
        {
            this.SetRawValueString("plPaleID", "PaleID", value);
        }
    }
    
    /// <summary>
    /// Stored as Int16, so values outside -32768..32767 cannot be set; required by the Attempt
    /// rule.
    /// </summary>
    public System.Int16 ? Attempt 
    {
        get
        {
            return this.GetRawValue<System.Int16 ?>("plAttempt"); 
        }
        set
        {
            this.SetRawValueNullable<System.Int16>("plAttempt", "Attempt", value);
        }
    }
    
    /// <summary>
    /// Required by rule; the setter stores the value as given.
    /// </summary>
    public System.DateTime ? PaymentDate 
    {
        get
        {
            return this.GetRawValue<System.DateTime ?>("plPaymentDate"); 
        }
        set
        {
            this.SetRawValueNullable<System.DateTime>("plPaymentDate", "PaymentDate", value);
        }
    }
    
    /// <summary>
    /// Not covered by any rule in CreateRules, so this date may stay null through validation.
    /// </summary>
    public System.DateTime ? KnownFrom 
    {
        get
        {
            return this.GetRawValue<System.DateTime ?>("plKnownFrom"); 
        }
        set
        {
            this.SetRawValueNullable<System.DateTime>("plKnownFrom", "KnownFrom", value);
        }
    }
    
    /// <summary>
    /// Both reference dates are required, but no rule compares them, so RefDateFrom later than
    /// RefDateTo still passes the rules in this class.
    /// </summary>
    public System.DateTime ? RefDateFrom 
    {
        get
        {
            return this.GetRawValue<System.DateTime ?>("plRefDateFrom"); 
        }
        set
        {
            this.SetRawValueNullable<System.DateTime>("plRefDateFrom", "RefDateFrom", value);
        }
    }
    
    public System.DateTime ? RefDateTo 
    {
        get
        {
            return this.GetRawValue<System.DateTime ?>("plRefDateTo"); 
        }
        set
        {
            this.SetRawValueNullable<System.DateTime>("plRefDateTo", "RefDateTo", value);
        }
    }
    
    /// <summary>
    /// Optional: no rule checks it.
    /// </summary>
    public System.String CoctID 
    {
        get
        {
            return this.GetRawValue<System.String>("plCoctID"); 
        }
        set
        {
            this.SetRawValueString("plCoctID", "CoctID", value);
        }
    }
    
    /// <summary>
    /// Insertion audit fields (InsUserID, InsWrpsID, InsDate) are all required by rules, and
    /// InitDefaultValues does not set them, so callers must fill them before validation passes.
    /// </summary>
    public System.String InsUserID 
    {
        get
        {
            return this.GetRawValue<System.String>("plInsUserID"); 
        }
        set
        {
            this.SetRawValueString("plInsUserID", "InsUserID", value);
        }
    }
    
    public System.String InsWrpsID 
    {
        get
        {
            return this.GetRawValue<System.String>("plInsWrpsID"); 
        }
        set
        {
            this.SetRawValueString("plInsWrpsID", "InsWrpsID", value);
        }
    }
    
    public System.DateTime ? InsDate 
    {
        get
        {
            return this.GetRawValue<System.DateTime ?>("plInsDate"); 
        }
        set
        {
            this.SetRawValueNullable<System.DateTime>("plInsDate", "InsDate", value);
        }
    }
    
    /// <summary>
    /// Update audit fields (UpdUserID, UpdWrpsID, UpdDate) have no rules and may remain null.
    /// </summary>
    public System.String UpdUserID 
    {
        get
        {
            return this.GetRawValue<System.String>("plUpdUserID"); 
        }
        set
        {
            this.SetRawValueString("plUpdUserID", "UpdUserID", value);
        }
    }
    
    public System.String UpdWrpsID 
    {
        get
        {
            return this.GetRawValue<System.String>("plUpdWrpsID"); 
        }
        set
        {
            this.SetRawValueString("plUpdWrpsID", "UpdWrpsID", value);
        }
    }
    
    public System.DateTime ? UpdDate 
    {
        get
        {
            return this.GetRawValue<System.DateTime ?>("plUpdDate"); 
        }
        set
        {
            this.SetRawValueNullable<System.DateTime>("plUpdDate", "UpdDate", value);
        }
    }
    
    /// <summary>
    /// Required by the PersID rule, like EmplID below.
    /// </summary>
    public System.String PersID 
    {
        get
        {
            return this.GetRawValue<System.String>("plPersID"); 
        }
        set
        {
            this.SetRawValueString("plPersID", "PersID", value);
        }
    }
    
    public System.String EmplID 
    {
        get
        {
            return this.GetRawValue<System.String>("plEmplID"); 
        }
        set
        {
            this.SetRawValueString("plEmplID", "EmplID", value);
        }
    }
    
    /// <summary>
    /// Required by rule together with CurrIDBook; CurrIDCollateral below is not checked.
    /// </summary>
    public System.String CurrIDEntity 
    {
        get
        {
            return this.GetRawValue<System.String>("plCurrIDEntity"); 
        }
        set
        {
            this.SetRawValueString("plCurrIDEntity", "CurrIDEntity", value);
        }
    }
    
    public System.String CurrIDBook 
    {
        get
        {
            return this.GetRawValue<System.String>("plCurrIDBook"); 
        }
        set
        {
            this.SetRawValueString("plCurrIDBook", "CurrIDBook", value);
        }
    }
    
    /// <summary>
    /// Optional currency; its exchange rate CollExRate is also optional.
    /// </summary>
    public System.String CurrIDCollateral 
    {
        get
        {
            return this.GetRawValue<System.String>("plCurrIDCollateral"); 
        }
        set
        {
            this.SetRawValueString("plCurrIDCollateral", "CurrIDCollateral", value);
        }
    }
    
    public System.String ExrtID 
    {
        get
        {
            return this.GetRawValue<System.String>("plExrtID"); 
        }
        set
        {
            this.SetRawValueString("plExrtID", "ExrtID", value);
        }
    }
    
    /// <summary>
    /// Optional decimal rate; unlike ExRate it has no null rule.
    /// </summary>
    public System.Decimal ? CollExRate 
    {
        get
        {
            return this.GetRawValue<System.Decimal ?>("plCollExRate");
        }
        set
        {
            
            // The incoming value is replaced by the rounded result before it reaches the row, so
            // reading the property back returns the rounded number, not the one assigned; the cast
            // turns the result back into decimal? for the nullable setter.
            value = (System.Decimal?)GetRoundedValue(value, "CollExRate");    
            	
            this.SetRawValueNullable<System.Decimal>("plCollExRate", "CollExRate", value);
        }
    }
	
	/// <summary>
	/// Same round-then-store pattern as CollExRate, but this rate is required by the ExRate rule,
	/// whose message describes it as employment to book currency.
	/// </summary>
	public System.Decimal ? ExRate 
    {
        get
        {
            return this.GetRawValue<System.Decimal ?>("plExRate");
        }
        set
        {
            
            // Rounding uses the property name "ExRate", matching the name passed to the setter
            // helper on the next step.
            value = (System.Decimal?)GetRoundedValue(value, "ExRate");    
            	
            this.SetRawValueNullable<System.Decimal>("plExRate", "ExRate", value);
        }
    }
	
	/// <summary>
	/// Defaults to 0 in InitDefaultValues, which satisfies its null rule from the start; the rule
	/// message calls it "Finalized".
	/// </summary>
	public System.Int16 ? UpdStatus 
    {
        get
        {
            return this.GetRawValue<System.Int16 ?>("plUpdStatus"); 
        }
        set
        {
            this.SetRawValueNullable<System.Int16>("plUpdStatus", "UpdStatus", value);
        }
    }
    
    /// <summary>
    /// Optional: no rule checks it, like RtctID below.
    /// </summary>
    public System.String EsteID 
    {
        get
        {
            return this.GetRawValue<System.String>("plEsteID"); 
        }
        set
        {
            this.SetRawValueString("plEsteID", "EsteID", value);
        }
    }
    
    public System.String RtctID 
    {
        get
        {
            return this.GetRawValue<System.String>("plRtctID"); 
        }
        set
        {
            this.SetRawValueString("plRtctID", "RtctID", value);
        }
    }
    
    /// <summary>
    /// Optional Int32; no rule checks it.
    /// </summary>
    public System.Int32 ? PaloProcessNum 
    {
        get
        {
            return this.GetRawValue<System.Int32 ?>("plPaloProcessNum"); 
        }
        set
        {
            this.SetRawValueNullable<System.Int32>("plPaloProcessNum", "PaloProcessNum", value);
        }
    }
    
    /// <summary>
    /// Defaults to 0 in InitDefaultValues, so the GLUpdated null rule passes for new objects.
    /// </summary>
    public System.Int16 ? GLUpdated 
    {
        get
        {
            return this.GetRawValue<System.Int16 ?>("plGLUpdated"); 
        }
        set
        {
            this.SetRawValueNullable<System.Int16>("plGLUpdated", "GLUpdated", value);
        }
    }
    
    /// <summary>
    /// Optional, but limited to 200 characters by CheckSize_CalcSignature.
    /// </summary>
    public System.String CalcSignature 
    {
        get
        {
            return this.GetRawValue<System.String>("plCalcSignature"); 
        }
        set
        {
            this.SetRawValueString("plCalcSignature", "CalcSignature", value);
        }
    }
    
    /// <summary>
    /// Optional date; not covered by any rule.
    /// </summary>
    public System.DateTime ? ValidDate 
    {
        get
        {
            return this.GetRawValue<System.DateTime ?>("plValidDate"); 
        }
        set
        {
            this.SetRawValueNullable<System.DateTime>("plValidDate", "ValidDate", value);
        }
    }
    
    /// <summary>
    /// Limited to 100 characters by its size rule; null is allowed.
    /// </summary>
    public System.String PayrollLevel 
    {
        get
        {
            return this.GetRawValue<System.String>("plPayrollLevel"); 
        }
        set
        {
            this.SetRawValueString("plPayrollLevel", "PayrollLevel", value);
        }
    }
    
    /// <summary>
    /// Limited to 100 characters; null is allowed.
    /// </summary>
    public System.String PayrollType 
    {
        get
        {
            return this.GetRawValue<System.String>("plPayrollType"); 
        }
        set
        {
            this.SetRawValueString("plPayrollType", "PayrollType", value);
        }
    }
    
    /// <summary>
    /// Limited to 100 characters; null is allowed.
    /// </summary>
    public System.String PayrollProcess 
    {
        get
        {
            return this.GetRawValue<System.String>("plPayrollProcess"); 
        }
        set
        {
            this.SetRawValueString("plPayrollProcess", "PayrollProcess", value);
        }
    }
    
    


    /// <summary>
    /// Stays null until Details is first read; after that the same collection instance is returned
    /// for the life of this object.
    /// </summary>
    plPeriodicDetCollection _Details;
    
    /// <summary>
    /// Typed collection for 'Details' relation.
    /// </summary>
    [slTypedCollection(typeof(plPeriodicDetDataObject))]
    public plPeriodicDetCollection Details
    {
    	get
    	{
    		// Built only once, so repeated reads return the same collection and whatever has been
    		// loaded or added to it.
    		if(this._Details == null)
    		{
    			this._Details = new plPeriodicDetCollection();
    			// Parent, relation name and context are set before the collection is returned, so
    			// callers never see a collection without them; the context is this object's own,
    			// so parent and children share one context.
    			this._Details.ParentObject = this;
    			this._Details.RelationName = "plPeriodicplIDToplPeriodicDetplPediIDRel";
    			this._Details.DataObjectContext = this.DataObjectContext;
    		}
    
    		return this._Details;
    	}
    }
    
    /// <summary>
    /// Backing field for DetailsHist, created on first access by the same pattern as Details.
    /// </summary>
    plPeriodicDetHCollection _DetailsHist;
    
    /// <summary>
    /// Typed collection for 'DetailsHist' relation.
    /// </summary>
    [slTypedCollection(typeof(plPeriodicDetHDataObject))]
    public plPeriodicDetHCollection DetailsHist
    {
    	get
    	{
    		// Lazily built; wired with a relation name of its own, distinct from the Details
    		// relation.
    		if(this._DetailsHist == null)
    		{
    			this._DetailsHist = new plPeriodicDetHCollection();
    			this._DetailsHist.ParentObject = this;
    			this._DetailsHist.RelationName = "plPeriodicplIDToplPeriodicDetHplPediIDRel";
    			this._DetailsHist.DataObjectContext = this.DataObjectContext;
    		}
    
    		return this._DetailsHist;
    	}
    }
    
    /// <summary>
    /// Backing field for ChargePerWage; null until first read.
    /// </summary>
    plPeriodicChargeWageCollection _ChargePerWage;
    
    /// <summary>
    /// Typed collection for 'ChargePerWage' relation.
    /// </summary>
    [slTypedCollection(typeof(plPeriodicChargeWageDataObject))]
    public plPeriodicChargeWageCollection ChargePerWage
    {
    	get
    	{
    		// Same one-time creation: parent, relation name and shared context are assigned before
    		// the first return.
    		if(this._ChargePerWage == null)
    		{
    			this._ChargePerWage = new plPeriodicChargeWageCollection();
    			this._ChargePerWage.ParentObject = this;
    			this._ChargePerWage.RelationName = "plPeriodicplIDToplPeriodicChargeWageplPediIDRel";
    			this._ChargePerWage.DataObjectContext = this.DataObjectContext;
    		}
    
    		return this._ChargePerWage;
    	}
    }
    
    /// <summary>
    /// Backing field for PeriodicExp; null until first read.
    /// </summary>
    plPeriodicExpCollection _PeriodicExp;
    
    /// <summary>
    /// Typed collection for 'PeriodicExp' relation.
    /// </summary>
    [slTypedCollection(typeof(plPeriodicExpDataObject))]
    public plPeriodicExpCollection PeriodicExp
    {
    	get
    	{
    		// Created once and then reused; the relation name string is the only thing that
    		// differs from the other relation getters.
    		if(this._PeriodicExp == null)
    		{
    			this._PeriodicExp = new plPeriodicExpCollection();
    			this._PeriodicExp.ParentObject = this;
    			this._PeriodicExp.RelationName = "plPeriodicplIDToplPeriodicExpplPediIDRel";
    			this._PeriodicExp.DataObjectContext = this.DataObjectContext;
    		}
    
    		return this._PeriodicExp;
    	}
    }
    
    /// <summary>
    /// Backing field for IrregularWages; null until first read.
    /// </summary>
    plPerIrregularWageCollection _IrregularWages;
    
    /// <summary>
    /// Typed collection for 'IrregularWages' relation.
    /// </summary>
    [slTypedCollection(typeof(plPerIrregularWageDataObject))]
    public plPerIrregularWageCollection IrregularWages
    {
    	get
    	{
    		// One-time creation with this object as parent and the shared context.
    		if(this._IrregularWages == null)
    		{
    			this._IrregularWages = new plPerIrregularWageCollection();
    			this._IrregularWages.ParentObject = this;
    			this._IrregularWages.RelationName = "plPeriodicplIDToplPerIrregularWageplPediIDRel";
    			this._IrregularWages.DataObjectContext = this.DataObjectContext;
    		}
    
    		return this._IrregularWages;
    	}
    }
    
    /// <summary>
    /// Backing field for vlIrrWages; a separate collection from IrregularWages even though both
    /// concern irregular wages.
    /// </summary>
    vlPerIrregularWageCollection _vlIrrWages;
    
    /// <summary>
    /// Typed collection for 'vlIrrWages' relation.
    /// </summary>
    [slTypedCollection(typeof(vlPerIrregularWageDataObject))]
    public vlPerIrregularWageCollection vlIrrWages
    {
    	get
    	{
    		// Built once on first read, with its own relation name and the shared context.
    		if(this._vlIrrWages == null)
    		{
    			this._vlIrrWages = new vlPerIrregularWageCollection();
    			this._vlIrrWages.ParentObject = this;
    			this._vlIrrWages.RelationName = "plPeriodicplIDTovlPerIrregularWageplPediIDRel";
    			this._vlIrrWages.DataObjectContext = this.DataObjectContext;
    		}
    
    		return this._vlIrrWages;
    	}
    }
    
    /// <summary>
    /// Backing field for vlPerCalcEmplPrg; null until first read.
    /// </summary>
    vlPerCalcEmplPrgCollection _vlPerCalcEmplPrg;
    
    /// <summary>
    /// Typed collection for 'vlPerCalcEmplPrg' relation.
    /// </summary>
    [slTypedCollection(typeof(vlPerCalcEmplPrgDataObject))]
    public vlPerCalcEmplPrgCollection vlPerCalcEmplPrg
    {
    	get
    	{
    		// Same lazy wiring as the other relation properties.
    		if(this._vlPerCalcEmplPrg == null)
    		{
    			this._vlPerCalcEmplPrg = new vlPerCalcEmplPrgCollection();
    			this._vlPerCalcEmplPrg.ParentObject = this;
    			this._vlPerCalcEmplPrg.RelationName = "plPeriodicplIDTovlPerCalcEmplPrgplPediIDRel";
    			this._vlPerCalcEmplPrg.DataObjectContext = this.DataObjectContext;
    		}
    
    		return this._vlPerCalcEmplPrg;
    	}
    }
    
    /// <summary>
    /// Backing field for PeriodicEmplPrg; null until first read.
    /// </summary>
    plPeriodicEmplPrgCollection _PeriodicEmplPrg;
    
    /// <summary>
    /// Typed collection for 'PeriodicEmplPrg' relation.
    /// </summary>
    [slTypedCollection(typeof(plPeriodicEmplPrgDataObject))]
    public plPeriodicEmplPrgCollection PeriodicEmplPrg
    {
    	get
    	{
    		// Created once and reused; parent, relation and context are set before returning.
    		if(this._PeriodicEmplPrg == null)
    		{
    			this._PeriodicEmplPrg = new plPeriodicEmplPrgCollection();
    			this._PeriodicEmplPrg.ParentObject = this;
    			this._PeriodicEmplPrg.RelationName = "plPeriodicplIDToplPeriodicEmplPrgplPediIDRel";
    			this._PeriodicEmplPrg.DataObjectContext = this.DataObjectContext;
    		}
    
    		return this._PeriodicEmplPrg;
    	}
    }
    
    

    #endregion

    #region Private methods

    /// <summary>
    /// Each CheckNull predicate returns true when its property holds a value, the passing case for
    /// the "cannot be null" rule it is paired with. String checks test only for null, so "" passes;
    /// nullable checks use HasValue, so 0 passes.
    /// </summary>
    private bool CheckNull_ID(){	return this.ID != null;}
    private bool CheckNull_RevNum(){	return this.RevNum.HasValue;}
    private bool CheckNull_PeriID(){	return this.PeriID != null;}
    private bool CheckNull_PeriodYear(){	return this.PeriodYear.HasValue;}
    private bool CheckNull_PatyID(){	return this.PatyID != null;}
    private bool CheckNull_PaprID(){	return this.PaprID != null;}
    private bool CheckNull_PaleID(){	return this.PaleID != null;}
    private bool CheckNull_Attempt(){	return this.Attempt.HasValue;}
    private bool CheckNull_PaymentDate(){	return this.PaymentDate.HasValue;}
    private bool CheckNull_RefDateFrom(){	return this.RefDateFrom.HasValue;}
    private bool CheckNull_RefDateTo(){	return this.RefDateTo.HasValue;}
    private bool CheckNull_InsUserID(){	return this.InsUserID != null;}
    private bool CheckNull_InsWrpsID(){	return this.InsWrpsID != null;}
    private bool CheckNull_InsDate(){	return this.InsDate.HasValue;}
    private bool CheckNull_PersID(){	return this.PersID != null;}
    private bool CheckNull_EmplID(){	return this.EmplID != null;}
    private bool CheckNull_CurrIDEntity(){	return this.CurrIDEntity != null;}
    private bool CheckNull_CurrIDBook(){	return this.CurrIDBook != null;}
    private bool CheckNull_ExrtID(){	return this.ExrtID != null;}
    private bool CheckNull_ExRate(){	return this.ExRate.HasValue;}
    private bool CheckNull_UpdStatus(){	return this.UpdStatus.HasValue;}
    private bool CheckNull_GLUpdated(){	return this.GLUpdated.HasValue;}
    /// <summary>
    /// Size predicates let null pass and compare string length: a 200-character CalcSignature
    /// passes, 201 fails; the three payroll texts fail at 101.
    /// </summary>
    private bool CheckSize_CalcSignature(){	return this.CalcSignature == null || this.CalcSignature.Length <= 200;}
    private bool CheckSize_PayrollLevel(){	return this.PayrollLevel == null || this.PayrollLevel.Length <= 100;}
    private bool CheckSize_PayrollType(){	return this.PayrollType == null || this.PayrollType.Length <= 100;}
    private bool CheckSize_PayrollProcess(){	return this.PayrollProcess == null || this.PayrollProcess.Length <= 100;}

    #endregion

    #region Override methods

    /// <summary>
    /// Starts from the base list so inherited rules are kept, then appends this class's rules in
    /// order. Each rule holds a delegate rather than a result, so it reads the property values
    /// current at evaluation time, not at creation time.
    /// </summary>
    protected override List<slRule> CreateRules()
    {
    	List<slRule> rules = base.CreateRules();			
    	// Each rule names the property it concerns, the message shown on failure and the
    	// predicate; the property name matches the name passed to that property's setter helper.
    	rules.Add(new SimpleRule("ID", "ID cannot be null", new SimpleRuleDelegate(CheckNull_ID)));		
    	rules.Add(new SimpleRule("RevNum", "Revision number cannot be null", new SimpleRuleDelegate(CheckNull_RevNum)));		
    	rules.Add(new SimpleRule("PeriID", "Period cannot be null", new SimpleRuleDelegate(CheckNull_PeriID)));		
    	rules.Add(new SimpleRule("PeriodYear", "Period year cannot be null", new SimpleRuleDelegate(CheckNull_PeriodYear)));		
    	rules.Add(new SimpleRule("PatyID", "Payroll type cannot be null", new SimpleRuleDelegate(CheckNull_PatyID)));		
    	rules.Add(new SimpleRule("PaprID", "Payroll process cannot be null", new SimpleRuleDelegate(CheckNull_PaprID)));		
    	rules.Add(new SimpleRule("PaleID", "Payroll level cannot be null", new SimpleRuleDelegate(CheckNull_PaleID)));		
    	rules.Add(new SimpleRule("Attempt", "Attempt cannot be null", new SimpleRuleDelegate(CheckNull_Attempt)));		
    	rules.Add(new SimpleRule("PaymentDate", "Payment date cannot be null", new SimpleRuleDelegate(CheckNull_PaymentDate)));		
    	rules.Add(new SimpleRule("RefDateFrom", "Reference date from cannot be null", new SimpleRuleDelegate(CheckNull_RefDateFrom)));		
    	rules.Add(new SimpleRule("RefDateTo", "Reference date to cannot be null", new SimpleRuleDelegate(CheckNull_RefDateTo)));		
    	rules.Add(new SimpleRule("InsUserID", "User of insertion cannot be null", new SimpleRuleDelegate(CheckNull_InsUserID)));		
    	rules.Add(new SimpleRule("InsWrpsID", "Workpost of insertion cannot be null", new SimpleRuleDelegate(CheckNull_InsWrpsID)));		
    	rules.Add(new SimpleRule("InsDate", "Date of insertion cannot be null", new SimpleRuleDelegate(CheckNull_InsDate)));		
    	rules.Add(new SimpleRule("PersID", "Person cannot be null", new SimpleRuleDelegate(CheckNull_PersID)));		
    	rules.Add(new SimpleRule("EmplID", "Employment cannot be null", new SimpleRuleDelegate(CheckNull_EmplID)));		
    	rules.Add(new SimpleRule("CurrIDEntity", "Employment currency cannot be null", new SimpleRuleDelegate(CheckNull_CurrIDEntity)));		
    	rules.Add(new SimpleRule("CurrIDBook", "Book currency cannot be null", new SimpleRuleDelegate(CheckNull_CurrIDBook)));		
    	rules.Add(new SimpleRule("ExrtID", "Exchange rate type cannot be null", new SimpleRuleDelegate(CheckNull_ExrtID)));		
    	rules.Add(new SimpleRule("ExRate", "Exchange rate(Employment to book currency) cannot be null", new SimpleRuleDelegate(CheckNull_ExRate)));		
    	rules.Add(new SimpleRule("UpdStatus", "Finalized cannot be null", new SimpleRuleDelegate(CheckNull_UpdStatus)));		
    	rules.Add(new SimpleRule("GLUpdated", "General ledger updated cannot be null", new SimpleRuleDelegate(CheckNull_GLUpdated)));		
    	// The four size rules come last; their messages use the property names directly instead of
    	// readable labels.
    	rules.Add(new SimpleRule("CalcSignature", "CalcSignature exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_CalcSignature)));		
    	rules.Add(new SimpleRule("PayrollLevel", "PayrollLevel exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_PayrollLevel)));		
    	rules.Add(new SimpleRule("PayrollType", "PayrollType exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_PayrollType)));		
    	rules.Add(new SimpleRule("PayrollProcess", "PayrollProcess exceeds the maximum length assigned", new SimpleRuleDelegate(CheckSize_PayrollProcess)));		

    	// Callers receive the combined list; properties without a rule here (for example
    	// KnownFrom, CollExRate, ValidDate) are not checked by this class.
    	return rules;
    }
    
    /// <summary>
    /// Seeds only four fields: ID gets a fresh identifier, RevNum starts at 1, and UpdStatus and
    /// GLUpdated start at 0 so their null rules pass. All other required fields stay unset and fail
    /// validation until assigned.
    /// </summary>
    public override void InitDefaultValues()
    {
    	
		// Goes through the virtual NewGuid, so a subclass override changes the identifier scheme
		// for every new object; the value is stored through the ID setter into plID.
		this.ID = this.NewGuid();
		
		this.RevNum = 1;
		
		this.UpdStatus = 0;
		
		this.GLUpdated = 0;
		        
    
    }

    /// <summary>
    /// Defines the scheme for creating GUIDs used by data objects.
    /// This method can be overridden.
    /// </summary>
    /// <returns>A Guid in the form of a string</returns>
    public virtual string NewGuid()
    {
    	// The identifier from slSys is converted to a string so it fits the string-typed ID
    	// property that InitDefaultValues assigns it to.
    	return slSys.NewGuid().ToString();

   	}


    #endregion
}
}
