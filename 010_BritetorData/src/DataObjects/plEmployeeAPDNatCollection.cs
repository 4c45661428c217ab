/*
 * Holds plEmployeeAPDNatDataObject rows for the plEmployeeAPDNat table and has no typed
 * DataContext property. FillMetaData registers twenty-seven property-to-column pairs and nothing
 * else: no decimal descriptors, lookup relations or scoped flags. The indexer, New, Find and
 * FindAll only cast or forward base results, and DefaultView builds one binding view on first read
 * and then reuses it.
 */
namespace Britetor.Data.DataObjects
{
	using System;
	using System.Collections.Generic;
	using System.Resources;
	using DalreTix.Base.DataObjects;
	
	using DalreTix.Base;
	using Britetor.Data.Structure;
	
	public class plEmployeeAPDNatCollection : slDataObjectCollection
	{
		/// <summary>
		/// This field is null until DefaultView is read, and no member resets it, so every caller
		/// shares the one view object for the collection's lifetime.
		/// </summary>
		private slBindingCollectionView<plEmployeeAPDNatDataObject> _View;
		
		public plEmployeeAPDNatCollection() : 		base(typeof(plEmployeeAPDNatDataObject))
		{
		}
		
		public override string TableName
		{
			get
			{
				return "plEmployeeAPDNat";
			}
		}
		
		[slTypedCollectionAttribute(typeof(plEmployeeAPDNatDataObject))]
		public slBindingCollectionView<plEmployeeAPDNatDataObject> DefaultView
		{
			get
			{
				if ((_View == null))
				{
					_View = new slBindingCollectionView<plEmployeeAPDNatDataObject>(this);
				}
				return _View;
			}
		}
		
		public virtual new plEmployeeAPDNatDataObject this[int index]
		{
			get
			{
				return ((plEmployeeAPDNatDataObject)(base[index]));
			}
		}
		
		/// <summary>
		/// Forwards straight to AddItem and passes its int result back unchanged; no check beyond
		/// the parameter type happens here.
		/// </summary>
		public int Add(plEmployeeAPDNatDataObject value)
		{
			return AddItem(value);
		}
		
		public plEmployeeAPDNatDataObject New()
		{
			return ((plEmployeeAPDNatDataObject)(NewItem()));
		}
		
		protected override void FillMetaData(DataObjectMetaData MetaData)
		{
			MetaData.FieldMappings.Add("ID", "plID");
			MetaData.FieldMappings.Add("HAPDN", "plHAPDN");
			MetaData.FieldMappings.Add("EmplID", "plEmplID");
			MetaData.FieldMappings.Add("Identification", "plIdentification");
			MetaData.FieldMappings.Add("AMA", "plAMA");
			MetaData.FieldMappings.Add("AMKA", "plAMKA");
			MetaData.FieldMappings.Add("Surname", "plSurname");
			MetaData.FieldMappings.Add("Name", "plName");
			MetaData.FieldMappings.Add("FatherName", "plFatherName");
			MetaData.FieldMappings.Add("Nationality", "plNationality");
			MetaData.FieldMappings.Add("Speciality", "plSpeciality");
			MetaData.FieldMappings.Add("DateOfBirth", "plDateOfBirth");
			MetaData.FieldMappings.Add("IsModifiedByUser", "plIsModifiedByUser");
			MetaData.FieldMappings.Add("MaritalStatus", "plMaritalStatus");
			MetaData.FieldMappings.Add("HireDate", "plHireDate");
			MetaData.FieldMappings.Add("EndDate", "plEndDate");
			MetaData.FieldMappings.Add("EndOfEmplRes", "plEndOfEmplRes");
			MetaData.FieldMappings.Add("SpecialityNat", "plSpecialityNat");
			MetaData.FieldMappings.Add("ContID", "plContID");
			MetaData.FieldMappings.Add("CodeEx", "plCodeEx");
			MetaData.FieldMappings.Add("Phone", "plPhone");
			MetaData.FieldMappings.Add("Mobile", "plMobile");
			MetaData.FieldMappings.Add("Email", "plEmail");
			MetaData.FieldMappings.Add("TIN", "plTIN");
			// The key sIdentify starts in lowercase, and its column plsIdentify is the pl prefix
			// added to the name as written, like every other pair here.
			MetaData.FieldMappings.Add("sIdentify", "plsIdentify");
			MetaData.FieldMappings.Add("Gender", "plGender");
			MetaData.FieldMappings.Add("ExCode", "plExCode");
		}
		
		/// <summary>
		/// Hides the base Find with new, so the typed predicate reaches this overload only when the
		/// caller's static type is this collection.
		/// </summary>
		public new plEmployeeAPDNatDataObject Find(Predicate<plEmployeeAPDNatDataObject> match)
		{
			return base.Find(match);
		}
		public new List<plEmployeeAPDNatDataObject> FindAll(Predicate<plEmployeeAPDNatDataObject> match)
		{
			return base.FindAll(match);
		}
	}
}
