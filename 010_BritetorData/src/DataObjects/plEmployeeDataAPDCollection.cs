/*
 * Holds plEmployeeDataAPDDataObject rows for the plEmployeeDataAPD table and has no typed
 * DataContext property. FillMetaData maps fourteen properties to pl-prefixed columns and declares
 * one lookup relation to insurance rows. The remaining members cast or forward base results to the
 * item type.
 */
namespace Britetor.Data.DataObjects
{
	using System;
	using System.Collections.Generic;
	using System.Resources;
	using DalreTix.Base.DataObjects;
	
	using DalreTix.Base;
	using Britetor.Data.Structure;
	
	public class plEmployeeDataAPDCollection : slDataObjectCollection
	{
		private slBindingCollectionView<plEmployeeDataAPDDataObject> _View;
		
		public plEmployeeDataAPDCollection() : 		base(typeof(plEmployeeDataAPDDataObject))
		{
		}
		
		public override string TableName
		{
			get
			{
				return "plEmployeeDataAPD";
			}
		}
		
		[slTypedCollectionAttribute(typeof(plEmployeeDataAPDDataObject))]
		public slBindingCollectionView<plEmployeeDataAPDDataObject> DefaultView
		{
			get
			{
				if ((_View == null))
				{
					_View = new slBindingCollectionView<plEmployeeDataAPDDataObject>(this);
				}
				return _View;
			}
		}
		
		public virtual new plEmployeeDataAPDDataObject this[int index]
		{
			get
			{
				return ((plEmployeeDataAPDDataObject)(base[index]));
			}
		}
		
		public int Add(plEmployeeDataAPDDataObject value)
		{
			return AddItem(value);
		}
		
		/// <summary>
		/// The cast throws InvalidCastException if NewItem returns an object of any other type.
		/// </summary>
		public plEmployeeDataAPDDataObject New()
		{
			return ((plEmployeeDataAPDDataObject)(NewItem()));
		}
		
		protected override void FillMetaData(DataObjectMetaData MetaData)
		{
			MetaData.FieldMappings.Add("ID", "plID");
			MetaData.FieldMappings.Add("HAPD", "plHAPD");
			MetaData.FieldMappings.Add("EmplID", "plEmplID");
			MetaData.FieldMappings.Add("AMA", "plAMA");
			MetaData.FieldMappings.Add("AMKA", "plAMKA");
			MetaData.FieldMappings.Add("Surname", "plSurname");
			MetaData.FieldMappings.Add("Name", "plName");
			MetaData.FieldMappings.Add("FatherName", "plFatherName");
			MetaData.FieldMappings.Add("MotherName", "plMotherName");
			MetaData.FieldMappings.Add("DateOfBirth", "plDateOfBirth");
			MetaData.FieldMappings.Add("TIN", "plTIN");
			MetaData.FieldMappings.Add("IsModifiedByUser", "plIsModifiedByUser");
			MetaData.FieldMappings.Add("MaritalStatus", "plMaritalStatus");
			MetaData.FieldMappings.Add("PersID", "plPersID");
			// Registers the relation InsuranceData against table plInsuranceDataAPD, pairing the
			// plID column mapped above with the plEAPDID column there. The collection type goes in
			// as an assembly-qualified name string taken from typeof, so renaming or moving
			// plInsuranceDataAPDCollection fails at compile time rather than leaving a stale name.
			MetaData.LookupRelations.Add(new LookupRelation("InsuranceData", "plInsuranceDataAPD", "plID", "plEAPDID", typeof(global::Britetor.Data.DataObjects.plInsuranceDataAPDCollection).AssemblyQualifiedName));
		}
		
		public new plEmployeeDataAPDDataObject Find(Predicate<plEmployeeDataAPDDataObject> match)
		{
			return base.Find(match);
		}
		public new List<plEmployeeDataAPDDataObject> FindAll(Predicate<plEmployeeDataAPDDataObject> match)
		{
			return base.FindAll(match);
		}
	}
}
