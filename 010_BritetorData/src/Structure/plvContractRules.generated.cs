/*
 * Builds the plvContractRules schema, nineteen columns that combine contract, rule-set and rule
 * fields in each row. Twelve columns are tagged Protected, six string columns are tagged ReadOnly,
 * and plPacnIDCalc has no flag. The primary key is plID even though it is added tenth. The
 * parameterless constructor runs InitMetaData; deserialization relies on the base class.
 */
namespace Britetor.Data.Structure {
    [System.Serializable]
    public class plvContractRulesDataTable : DalreTix.Base.DataObjects.slDataTable {
        
        /// <summary>
        /// Sets up all nineteen columns and the key during construction.
        /// </summary>
        public plvContractRulesDataTable() {
            this.InitMetaData();
        }
        
        /// <summary>
        /// Skips InitMetaData; the base constructor restores the schema from info.
        /// </summary>
        public plvContractRulesDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
                base(info, context) {
        }
        
        protected void InitMetaData() {
            this.TableName = "plvContractRules";
            System.Data.DataColumn column;
            
            // plContractID comes first, so it sits at ordinal 0, while the key column plID sits at
            // ordinal 9.
            column = new System.Data.DataColumn("plContractID", typeof(string));
            column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.Protected;
            this.Columns.Add(column);
            
            // The code columns allow 50 characters and the rule-set and rule descriptions allow
            // 100. plContractDescr allows 255, so the limits differ between otherwise parallel
            // columns.
            column = new System.Data.DataColumn("plContractCode", typeof(string));
            column.MaxLength = 50;
            column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.Protected;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plContractDescr", typeof(string));
            column.MaxLength = 255;
            column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.Protected;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plSetOfRuleID", typeof(string));
            column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.Protected;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plSetOfRuleCode", typeof(string));
            column.MaxLength = 50;
            column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.Protected;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plSetOfRuleDescr", typeof(string));
            column.MaxLength = 100;
            column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.Protected;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plRuleID", typeof(string));
            column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.Protected;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plRuleCode", typeof(string));
            column.MaxLength = 50;
            column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.Protected;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plRuleDescr", typeof(string));
            column.MaxLength = 100;
            column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.Protected;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plID", typeof(string));
            column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.Protected;
            this.Columns.Add(column);
            
            // The two calc-order columns are plain ints. The table does not sort by them or check
            // them, so any ordering is left to the code that reads the rows.
            column = new System.Data.DataColumn("plContractSetCalcOrder", typeof(int));
            column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.Protected;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plRulesInSetCalcOrder", typeof(int));
            column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.Protected;
            this.Columns.Add(column);
            
            // plPacnIDCalc is the only column in this table that gets no slColumnFlags entry.
            column = new System.Data.DataColumn("plPacnIDCalc", typeof(string));
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plCondAttemptStr", typeof(string));
            // This ReadOnly is only a value in ExtendedProperties, not DataColumn.ReadOnly, so
            // DataTable still accepts writes to these six plCond columns. None of them has a
            // length limit.
            column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.ReadOnly;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plCondLvlStr", typeof(string));
            column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.ReadOnly;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plCondPaprStr", typeof(string));
            column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.ReadOnly;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plCondPatyStr", typeof(string));
            column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.ReadOnly;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plCondPhaseStr", typeof(string));
            column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.ReadOnly;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plCondStr", typeof(string));
            column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.ReadOnly;
            this.Columns.Add(column);
            
            // PrimaryKey is resolved by column name, so plID's position does not matter. Because
            // only plID is unique, many rows can repeat the same plContractID, plSetOfRuleID or
            // plRuleID.
            System.Data.DataColumn[] __sysPKColumns = { 
                    this.Columns["plID"]};
            this.PrimaryKey = __sysPKColumns;
        }
    }
}
