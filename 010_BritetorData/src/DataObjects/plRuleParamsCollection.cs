/*
 * Holds plRuleParamsDataObject rows for the plRuleParams table on top of slDataObjectCollection.
 * plRuleCollection's Params relation reaches this table by joining its plID to plRuleID here.
 * FillMetaData maps eighteen properties to pl-prefixed columns and gives NumericValue an extra
 * DecimalMappings entry. There is no typed DataContext. The other members cast base results or
 * pass the row type as a generic argument.
 */
using System;
using System.Collections.Generic;
using DalreTix.Base.DataObjects;
using Britetor.Data.Structure;

namespace Britetor.Data.DataObjects
{
    public class plRuleParamsCollection: slDataObjectCollection
    {
            #region Private Members
        
        /// <summary>
        /// Stores the DefaultView instance once it has been created; it is null before that.
        /// </summary>
        private slBindingCollectionView<plRuleParamsDataObject> _View;

            #endregion

            #region Constructors
            
            public plRuleParamsCollection() : base(typeof(plRuleParamsDataObject)) { }

            #endregion

            #region Public Properties
            
            public override string TableName
            {
                get { return "plRuleParams"; }
            }
            
            [slTypedCollectionAttribute(typeof(plRuleParamsDataObject))]
            public slBindingCollectionView<plRuleParamsDataObject> DefaultView 
            {
                get 
                { 
                    if (_View == null)
                    {
                        // Built on first access only, so every caller of DefaultView shares one
                        // view.
                        _View = new slBindingCollectionView<plRuleParamsDataObject>(this); 
                    }
                    return _View; 
                }
            }
            
            public virtual plRuleParamsDataObject this[int index]
            {
                get { return (plRuleParamsDataObject)base[index]; }
            }

            #endregion
        
            #region Public Methods
            
            public int Add(plRuleParamsDataObject value)
            {
                return base.AddItem(value);
            }
            
            public plRuleParamsDataObject New()
            {
                return (plRuleParamsDataObject) base.NewItem();
            }

            protected override void FillMetaData( DataObjectMetaData MetaData )
            {
        		MetaData.FieldMappings.Add("ID", "plID");
        		// plRuleID is the key that plRuleCollection's Params relation joins to its plID,
        		// so this mapping must keep that column name.
        		MetaData.FieldMappings.Add("RuleID", "plRuleID");
        		MetaData.FieldMappings.Add("RupdID", "plRupdID");
        		MetaData.FieldMappings.Add("Set", "plSet");
        		MetaData.FieldMappings.Add("RugdID", "plRugdID");
        		MetaData.FieldMappings.Add("FideID", "plFideID");
        		MetaData.FieldMappings.Add("ParamType", "plParamType");
        		// NumericValue is the only property with an entry in DecimalMappings as well as in
        		// FieldMappings. If the property is renamed, both entries must be changed
        		// together.
        		MetaData.DecimalMappings.Add("NumericValue", "@:7");
        		MetaData.FieldMappings.Add("NumericValue", "plNumericValue");
        		MetaData.FieldMappings.Add("ApenID", "plApenID");
        		MetaData.FieldMappings.Add("RupaID", "plRupaID");
        		MetaData.FieldMappings.Add("DimOrder", "plDimOrder");
        		// The lowercase e stays in the column names: eNumValue maps to pleNumValue, and
        		// likewise pleStringValue and pleGuidValue below.
        		MetaData.FieldMappings.Add("eNumValue", "pleNumValue");
        		MetaData.FieldMappings.Add("ScdeID", "plScdeID");
        		MetaData.FieldMappings.Add("FieldName", "plFieldName");
        		MetaData.FieldMappings.Add("NumericSet", "plNumericSet");
        		MetaData.FieldMappings.Add("eStringValue", "pleStringValue");
        		MetaData.FieldMappings.Add("eGuidValue", "pleGuidValue");
        		// RuleGroupDefCode is the last of the eighteen field mappings and maps to
        		// plRuleGroupDefCode.
        		MetaData.FieldMappings.Add("RuleGroupDefCode", "plRuleGroupDefCode");
            }		

        	public plRuleParamsDataObject Find(System.Predicate<plRuleParamsDataObject> match)
        	{
        		return base.Find<plRuleParamsDataObject>(match);
        	}

        	public List<plRuleParamsDataObject> FindAll(System.Predicate<plRuleParamsDataObject> match)
        	{
        		return base.FindAll<plRuleParamsDataObject>(match);
        	}
            #endregion        
    }
}
