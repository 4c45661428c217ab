/*
 * Holds plRuleDataObject rows for the plRule table on top of slDataObjectCollection. FillMetaData
 * registers fourteen column mappings, a lookup relation named Params to the plRuleParams table,
 * and a Signature flag. The base class receives this metadata along with the row type passed in
 * the constructor. The typed members then cast its results to plRuleDataObject, and DefaultView
 * caches one binding view.
 */
using System;
using System.Collections.Generic;
using DalreTix.Base.DataObjects;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects
{
    public class plRuleCollection: slDataObjectCollection
    {
            #region Private Members
        
        private slBindingCollectionView<plRuleDataObject> _View;

            #endregion

            #region Constructors
            
            public plRuleCollection() : base(typeof(plRuleDataObject)) { }

            #endregion

            #region Public Properties
            
            public virtual plRuleDataContext DataContext
            {
                get
                {
                    // The explicit cast returns null for a null context and throws
                    // InvalidCastException for a context of another type.
                    return (plRuleDataContext) base.DataObjectContext;
                }
            }
            
            public override string TableName
            {
                get { return "plRule"; }
            }
            
            [slTypedCollectionAttribute(typeof(plRuleDataObject))]
            public slBindingCollectionView<plRuleDataObject> DefaultView 
            {
                get 
                { 
                    if (_View == null)
                    {
                        // Created only on the first read of DefaultView, then kept in _View for
                        // later reads.
                        _View = new slBindingCollectionView<plRuleDataObject>(this); 
                    }
                    return _View; 
                }
            }
            
            public virtual plRuleDataObject this[int index]
            {
                get { return (plRuleDataObject)base[index]; }
            }

            #endregion
        
            #region Public Methods
            
            public int Add(plRuleDataObject value)
            {
                return base.AddItem(value);
            }
            
            public plRuleDataObject New()
            {
                return (plRuleDataObject) base.NewItem();
            }

            protected override void FillMetaData( DataObjectMetaData MetaData )
            {
        		// All fourteen properties map to pl-prefixed columns, including the five
        		// Cond...Str strings such as CondLvlStr to plCondLvlStr.
        		MetaData.FieldMappings.Add("ID", "plID");
        		MetaData.FieldMappings.Add("RevNum", "plRevNum");
        		MetaData.FieldMappings.Add("Code", "plCode");
        		MetaData.FieldMappings.Add("Description", "plDescription");
        		MetaData.FieldMappings.Add("RudeID", "plRudeID");
        		MetaData.FieldMappings.Add("PacnIDCalc", "plPacnIDCalc");
        		MetaData.FieldMappings.Add("PacnIDOther", "plPacnIDOther");
        		MetaData.FieldMappings.Add("Reserved", "plReserved");
        		MetaData.FieldMappings.Add("Comment", "plComment");
        		MetaData.FieldMappings.Add("CondPatyStr", "plCondPatyStr");
        		MetaData.FieldMappings.Add("CondLvlStr", "plCondLvlStr");
        		MetaData.FieldMappings.Add("CondPaprStr", "plCondPaprStr");
        		MetaData.FieldMappings.Add("CondAttemptStr", "plCondAttemptStr");
        		MetaData.FieldMappings.Add("CondPhaseStr", "plCondPhaseStr");

        		// Joins this table's plID to plRuleParams.plRuleID under the name Params, with
        		// plRuleParamsCollection as the related collection type. That collection maps
        		// RuleID to plRuleID, so the two sides of the join agree. The type is passed as
        		// its assembly-qualified name string rather than as a Type.
        		MetaData.LookupRelations.Add(new LookupRelation("Params", "plRuleParams", "plID", "plRuleID",
                        typeof(plRuleParamsCollection).AssemblyQualifiedName));
        		// Registers a flag named Signature whose value lists Code and Description,
        		// separated by a semicolon. Both are keys in the FieldMappings above, so renaming
        		// either mapping would leave this list out of step.
        		MetaData.ObjectScopedFlags.Add("Signature", "Code;Description");
            }		

        	public plRuleDataObject Find(System.Predicate<plRuleDataObject> match)
        	{
        		return base.Find<plRuleDataObject>(match);
        	}

        	public List<plRuleDataObject> FindAll(System.Predicate<plRuleDataObject> match)
        	{
        		return base.FindAll<plRuleDataObject>(match);
        	}
            #endregion        
    }
}
