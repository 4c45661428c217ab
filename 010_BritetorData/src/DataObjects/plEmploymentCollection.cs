/*
 * Holds plEmploymentDataObject rows for the plEmployment table and has the richest mapping of
 * these collections. FillMetaData maps thirty-three properties to pl-prefixed columns and gives
 * Salary a currency decimal descriptor. It also links four child tables through lookup relations
 * and sets a Signature flag over Code and Description. Callers reach rows through the typed
 * indexer, New, Find and FindAll, and reach the context and binding view through DataContext and
 * DefaultView.
 */
namespace Britetor.Data.DataObjects
{
	using System;
	using System.Collections.Generic;
	using System.Resources;
	using System.ComponentModel;
	using DalreTix.Base.DataObjects;
	
	using DalreTix.Base;
	using Britetor.Data.Structure;
	
	public class plEmploymentCollection : slDataObjectCollection
	{
		private slBindingCollectionView<plEmploymentDataObject> _View;
		
		public plEmploymentCollection() : 		base(typeof(plEmploymentDataObject))
		{
		}
		
		public virtual Britetor.Data.Structure.plEmploymentDataContext DataContext
		{
			get
			{
				return ((Britetor.Data.Structure.plEmploymentDataContext)(this.DataObjectContext));
			}
		}
		
		public override string TableName
		{
			get
			{
				return "plEmployment";
			}
		}
		
		[slTypedCollectionAttribute(typeof(plEmploymentDataObject))]
		public slBindingCollectionView<plEmploymentDataObject> DefaultView
		{
			get
			{
				if ((_View == null))
				{
					_View = new slBindingCollectionView<plEmploymentDataObject>(this);
				}
				return _View;
			}
		}
		
		/// <summary>
		/// A read-only typed getter that hides the base indexer. Through this static type,
		/// assignment by index does not compile, and a base-typed reference skips the cast.
		/// </summary>
		public virtual new plEmploymentDataObject this[int index]
		{
			get
			{
				return ((plEmploymentDataObject)(base[index]));
			}
		}
		
		public int Add(plEmploymentDataObject value)
		{
			return AddItem(value);
		}
		
		public plEmploymentDataObject New()
		{
			return ((plEmploymentDataObject)(NewItem()));
		}
		
		protected override void FillMetaData(DataObjectMetaData MetaData)
		{
			MetaData.FieldMappings.Add("ID", "plID");
			MetaData.FieldMappings.Add("RevNum", "plRevNum");
			MetaData.FieldMappings.Add("Code", "plCode");
			MetaData.FieldMappings.Add("Description", "plDescription");
			MetaData.FieldMappings.Add("HireDate", "plHireDate");
			MetaData.FieldMappings.Add("EmplEndDate", "plEmplEndDate");
			MetaData.FieldMappings.Add("EoerID", "plEoerID");
			MetaData.FieldMappings.Add("Active", "plActive");
			MetaData.FieldMappings.Add("CompID", "plCompID");
			MetaData.FieldMappings.Add("CmpsID", "plCmpsID");
			MetaData.FieldMappings.Add("PersID", "plPersID");
			MetaData.FieldMappings.Add("ParallelEmpl", "plParallelEmpl");
			MetaData.FieldMappings.Add("PapoID", "plPapoID");
			MetaData.FieldMappings.Add("PaspID", "plPaspID");
			// Salary is the only field here with a decimal descriptor, the same string the JL10
			// amounts use. That string contains the text CurrID, and a CurrID property is mapped a
			// few lines below.
			MetaData.DecimalMappings.Add("Salary", "!:va:CurrID:gxCurrency:ValueDecs");
			MetaData.FieldMappings.Add("Salary", "plSalary");
			MetaData.FieldMappings.Add("ContID", "plContID");
			MetaData.FieldMappings.Add("EmmoID", "plEmmoID");
			MetaData.FieldMappings.Add("CurrID", "plCurrID");
			MetaData.FieldMappings.Add("PatmID", "plPatmID");
			MetaData.FieldMappings.Add("BankID", "plBankID");
			MetaData.FieldMappings.Add("EmplStartDate", "plEmplStartDate");
			MetaData.FieldMappings.Add("FdtnID", "plFdtnID");
			MetaData.FieldMappings.Add("Comments", "plComments");
			MetaData.FieldMappings.Add("File", "plFile");
			MetaData.FieldMappings.Add("ForeignFile", "plForeignFile");
			MetaData.FieldMappings.Add("YoungFile", "plYoungFile");
			MetaData.FieldMappings.Add("E5File", "plE5File");
			MetaData.FieldMappings.Add("E9File", "plE9File");
			MetaData.FieldMappings.Add("FromEmplID", "plFromEmplID");
			MetaData.FieldMappings.Add("ModelID", "plModelID");
			MetaData.FieldMappings.Add("AutoCreatePlanning", "plAutoCreatePlanning");
			MetaData.FieldMappings.Add("ChangePlanning", "plChangePlanning");
			// Each relation names a child table, pairs the plID column with a column in that table
			// and carries the child collection's assembly-qualified type name from typeof.
			// EmploymentCategories uses plEmplID, which plEmploymentCatCollection maps as EmplID.
			MetaData.LookupRelations.Add(new LookupRelation("EmploymentCategories", "plEmploymentCat", "plID", "plEmplID", typeof(global::Britetor.Data.DataObjects.plEmploymentCatCollection).AssemblyQualifiedName));
			// HistoricData and PeriodicData join on plEntityID rather than plEmplID, unlike the
			// other two relations.
			MetaData.LookupRelations.Add(new LookupRelation("HistoricData", "plHistoric", "plID", "plEntityID", typeof(global::Britetor.Data.DataObjects.plHistoricCollection).AssemblyQualifiedName));
			MetaData.LookupRelations.Add(new LookupRelation("PeriodicData", "plPeriodicDet", "plID", "plEntityID", typeof(global::Britetor.Data.DataObjects.plPeriodicDetCollection).AssemblyQualifiedName));
			MetaData.LookupRelations.Add(new LookupRelation("PeriodicCharges", "plPeriodicChargeWage", "plID", "plEmplID", typeof(global::Britetor.Data.DataObjects.plPeriodicChargeWageCollection).AssemblyQualifiedName));
			// The value lists Code and Description separated by a semicolon, and both names are
			// field keys mapped above.
			MetaData.ObjectScopedFlags.Add("Signature", "Code;Description");
		}
		
		public new plEmploymentDataObject Find(Predicate<plEmploymentDataObject> match)
		{
			return base.Find(match);
		}
		public new List<plEmploymentDataObject> FindAll(Predicate<plEmploymentDataObject> match)
		{
			return base.FindAll(match);
		}
	}
}
