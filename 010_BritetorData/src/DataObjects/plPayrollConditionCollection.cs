/*
 * Typed collection for plPayrollCondition rows. Besides mapping ten properties to pl-prefixed
 * columns, FillMetaData registers three lookup relations to link tables and a Signature flag, so
 * the base metadata covers linked levels, processes and types as well as plain columns. Base
 * items, the context and search results are cast to this table's types, and DefaultView is created
 * once and cached.
 */
#pragma warning disable 1591

namespace Britetor.Data.DataObjects
{
	using System;
	using DalreTix.Base.DataObjects;
	using Britetor.Data.Structure;

	public class plPayrollConditionCollection : slDataObjectCollection
	{
		private slBindingCollectionView<plPayrollConditionDataObject> _View;
		public plPayrollConditionCollection() : 
				base(typeof(plPayrollConditionDataObject))
		{
		}
		
		public virtual plPayrollConditionDataContext DataContext
		{
			get
			{
				// A context of another type throws InvalidCastException; a null context is
				// returned as null.
				return ((plPayrollConditionDataContext)(base.DataObjectContext));
			}
		}
		
		public override string TableName
		{
			get
			{
				return "plPayrollCondition";
			}
		}
		
		[slTypedCollectionAttribute(typeof(plPayrollConditionDataObject))]
		public slBindingCollectionView<plPayrollConditionDataObject> DefaultView
		{
			get
			{
				// Built lazily around this collection on first read and reused on every later
				// read.
				if ((this._View == null))
				{
						this._View = new slBindingCollectionView<plPayrollConditionDataObject>(this);
				}
				return _View;
			}
		}
		
		public virtual plPayrollConditionDataObject this[System.Int32 index]
		{
			get
			{
				return ((plPayrollConditionDataObject)(base[index]));
			}
		}
		
		public int Add(plPayrollConditionDataObject value)
		{
			return this.AddItem(value);
		}
		
		public plPayrollConditionDataObject New()
		{
			return ((plPayrollConditionDataObject)(this.NewItem()));
		}
		
		protected override void FillMetaData(DalreTix.Base.DataObjects.DataObjectMetaData MetaData)
		{
			MetaData.FieldMappings.Add("ID", "plID");
			MetaData.FieldMappings.Add("Code", "plCode");
			MetaData.FieldMappings.Add("Description", "plDescription");
			MetaData.FieldMappings.Add("Type", "plType");
			MetaData.FieldMappings.Add("RevNum", "plRevNum");
			MetaData.FieldMappings.Add("Attempt", "plAttempt");
			MetaData.FieldMappings.Add("PayrollPhase", "plPayrollPhase");
			MetaData.FieldMappings.Add("FilterCond", "plFilterCond");
			MetaData.FieldMappings.Add("Reserved", "plReserved");
			MetaData.FieldMappings.Add("FilterCondStr", "plFilterCondStr");
			// Each LookupRelation gets a name, a link table, the columns plID and plPacnID, and
			// the link table's collection type as an assembly-qualified string. The three
			// relations differ only in name, table and collection type.
			MetaData.LookupRelations.Add(new LookupRelation("PayrollLevels", "plCondTypePale", "plID", "plPacnID", typeof(plCondTypePaleCollection).AssemblyQualifiedName));
			MetaData.LookupRelations.Add(new LookupRelation("PayrollProcesses", "plCondTypePapr", "plID", "plPacnID", typeof(plCondTypePaprCollection).AssemblyQualifiedName));
			MetaData.LookupRelations.Add(new LookupRelation("PayrollTypes", "plCondTypePaty", "plID", "plPacnID", typeof(plCondTypePatyCollection).AssemblyQualifiedName));
			// Signature is set to a semicolon-separated list of two property names, Code and
			// Description, both mapped above.
			MetaData.ObjectScopedFlags.Add("Signature", "Code;Description");
		}
		
		/// <summary>
		/// Method to Find a DataObject
		/// from the Collection object. </summary>
		/// <param name="match"> Delegate which matches the
		/// object that is required. </param>
		public plPayrollConditionDataObject Find(System.Predicate<plPayrollConditionDataObject> match)
		{
			// If the base returns null for no match, null reaches the caller.
			return ((plPayrollConditionDataObject)(base.Find(match)));
		}
		
		/// <summary>
		/// Method to FindAll DataObjects
		/// from the Collection object. </summary>
		/// <param name="match"> Delegate which matches the
		/// objects that are required. </param>
		public System.Collections.Generic.List<plPayrollConditionDataObject> FindAll(System.Predicate<plPayrollConditionDataObject> match)
		{
			// Any returned object other than a List of plPayrollConditionDataObject makes the cast
			// throw InvalidCastException.
			return ((System.Collections.Generic.List<plPayrollConditionDataObject>)(base.FindAll(match)));
		}
	}
}
#pragma warning restore 1591
