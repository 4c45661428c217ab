/*
 * Defines the plPerCharWageFinDim table: a wide row of decimal amounts tied to a set of string ID
 * columns, with plID as the primary key. The default constructor calls InitMetaData to add
 * twenty-two columns, while the serialization constructor leaves the schema to the base class.
 * Some amount columns carry the RequiredValue flag and others have none. No column here sets
 * MaxLength, so the table applies no length check to the string IDs.
 */
using System;
using DalreTix.Base.DataObjects;
using DalreTix.Base.DbUtils;

namespace Britetor.Data.Structure
{
    [Serializable]
    public class plPerCharWageFinDimDataTable : slDataTable
    {
        public plPerCharWageFinDimDataTable() 
        { 
            InitMetaData();
        }
        public plPerCharWageFinDimDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

        protected void InitMetaData() 
        {
            this.TableName = "plPerCharWageFinDim";

            System.Data.DataColumn column; 
            column = new System.Data.DataColumn("plID", typeof(System.String));
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.RequiredValue;
            this.Columns.Add(column);
            
            // plPecwID and plPedeID have no flag entry, so a row can be built with either one left
            // as DBNull.
            column = new System.Data.DataColumn("plPecwID", typeof(System.String));
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plPedeID", typeof(System.String));
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plCurrID", typeof(System.String));
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.RequiredValue;
            this.Columns.Add(column);
            
            // The hours and days values are optional decimals, whereas plFloatValueMoney further
            // down is flagged RequiredValue.
            column = new System.Data.DataColumn("plFloatValueHours", typeof(decimal));
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plFloatValueDays", typeof(decimal));
            this.Columns.Add(column);
            
            // Decimal columns keep full System.Decimal precision, and the table applies no
            // rounding or scale to these amounts.
            column = new System.Data.DataColumn("plEmployerCharge", typeof(decimal));
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.RequiredValue;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plRealWages", typeof(decimal));
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.RequiredValue;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plOaedWages", typeof(decimal));
            this.Columns.Add(column);
            
            // plFactor is an optional decimal with no range, so a zero or negative value is stored
            // as given.
            column = new System.Data.DataColumn("plFactor", typeof(decimal));
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plDistrType", typeof(System.Int16));
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.RequiredValue;
            this.Columns.Add(column);
            
            // plFdslID, plFdstID and plFdtnID are flagged RequiredValue, while plFdgrID and its
            // order number below are not.
            column = new System.Data.DataColumn("plFdslID", typeof(System.String));
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.RequiredValue;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plFdstID", typeof(System.String));
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.RequiredValue;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plFdtnID", typeof(System.String));
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.RequiredValue;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plFdgrID", typeof(System.String));
            this.Columns.Add(column);
            
            // plFdgrOrderNo is an Int16, so values above 32767 cannot be stored and raise an error
            // when assigned.
            column = new System.Data.DataColumn("plFdgrOrderNo", typeof(System.Int16));
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plAssignType", typeof(System.Int16));
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.RequiredValue;
            this.Columns.Add(column);
            
            // plSickSubsidy is the last optional column here; the four decimal columns after it
            // are all flagged RequiredValue.
            column = new System.Data.DataColumn("plSickSubsidy", typeof(decimal));
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plFloatValueMoney", typeof(decimal));
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.RequiredValue;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plEEE", typeof(decimal));
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.RequiredValue;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plReduction", typeof(decimal));
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.RequiredValue;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plEmployeeCharge", typeof(decimal));
            column.ExtendedProperties["slColumnFlags"] = slExtendedColumnFlags.RequiredValue;
            this.Columns.Add(column);
            // As in the other tables, the key is set last so that the plID column already exists
            // when it is looked up by name.
            this.PrimaryKey = new System.Data.DataColumn[] {
                this.Columns["plID"]};
        }
    }
}
