/*
 * Declares the vlAPDCalcParams schema: thirty-four columns of strings, dates, shorts and two byte
 * arrays, with plID as the primary key. Ten columns are tagged Protected in slColumnFlags, and
 * several strings carry length caps between 50 and 4000 characters. Date columns use Unspecified
 * mode, and the byte-array columns hold arrays whole. InitMetaData builds everything from the
 * parameterless constructor only.
 */
namespace Britetor.Data.Structure {
    [System.Serializable]
    public class vlAPDCalcParamsDataTable : DalreTix.Base.DataObjects.slDataTable {
        
        /// <summary>
        /// Builds the full column set and key at construction.
        /// </summary>
        public vlAPDCalcParamsDataTable() {
            this.InitMetaData();
        }
        
        /// <summary>
        /// On deserialization the base constructor restores the schema and InitMetaData does not
        /// run.
        /// </summary>
        public vlAPDCalcParamsDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
                base(info, context) {
        }
        
        /// <summary>
        /// Order matters for readers that use ordinals: plPaymDateTo is at 1 and plPaymDateFrom at
        /// 7. The table itself never checks that the From date is not later than the To date.
        /// </summary>
        protected void InitMetaData() {
            this.TableName = "vlAPDCalcParams";
            System.Data.DataColumn column;
            
            column = new System.Data.DataColumn("plID", typeof(string));
            column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.Protected;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plPaymDateTo", typeof(System.DateTime));
            column.DateTimeMode = System.Data.DataSetDateTime.Unspecified;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plUserID", typeof(string));
            column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.Protected;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plWrpsID", typeof(string));
            column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.Protected;
            this.Columns.Add(column);
            
            // plCompanies and plSites each cap values at 4000 characters, counted over the whole
            // string. A value 4001 characters long is rejected however its contents are laid out.
            column = new System.Data.DataColumn("plCompanies", typeof(string));
            column.MaxLength = 4000;
            column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.Protected;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plSites", typeof(string));
            column.MaxLength = 4000;
            column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.Protected;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plStopDate", typeof(System.DateTime));
            column.DateTimeMode = System.Data.DataSetDateTime.Unspecified;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plPaymDateFrom", typeof(System.DateTime));
            column.DateTimeMode = System.Data.DataSetDateTime.Unspecified;
            this.Columns.Add(column);
            
            // plPeriIDs has a smaller cap of 2000 characters than plCompanies and plSites.
            column = new System.Data.DataColumn("plPeriIDs", typeof(string));
            column.MaxLength = 2000;
            column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.Protected;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plStatementType", typeof(short));
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plDelExported", typeof(short));
            column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.Protected;
            this.Columns.Add(column);
            
            // plDelIDs has no MaxLength and so no size limit, unlike plWadeIDs, which stops at
            // 4000.
            column = new System.Data.DataColumn("plDelIDs", typeof(string));
            this.Columns.Add(column);
            
            // A byte[] column stores the array reference. Changing bytes inside an array already
            // in a row does not change that row's RowState; only assigning a new value through the
            // row does.
            column = new System.Data.DataColumn("plEmplIDs", typeof(byte[]));
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plPaymentArea", typeof(short));
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plInstType", typeof(short));
            this.Columns.Add(column);
            
            // plType is an unbounded string, unlike the short-typed plStatementType, plPaymentArea
            // and plInstType.
            column = new System.Data.DataColumn("plType", typeof(string));
            this.Columns.Add(column);
            
            // plComments allows only 50 characters here, much less than the 255 used for comments
            // in plWageLevels.
            column = new System.Data.DataColumn("plComments", typeof(string));
            column.MaxLength = 50;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plRetroAsRegular", typeof(short));
            column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.Protected;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plRetroNotPaymDate", typeof(short));
            column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.Protected;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plSubmissionDate", typeof(System.DateTime));
            column.DateTimeMode = System.Data.DataSetDateTime.Unspecified;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plProjID", typeof(string));
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plIsBuilding", typeof(short));
            column.ExtendedProperties["slColumnFlags"] = DalreTix.Base.DbUtils.slExtendedColumnFlags.Protected;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plWadeIDs", typeof(string));
            column.MaxLength = 4000;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plResetHistoric", typeof(short));
            this.Columns.Add(column);
            
            // plEmplCategory is the second byte-array column and follows the same
            // reference-storage rule as plEmplIDs.
            column = new System.Data.DataColumn("plEmplCategory", typeof(byte[]));
            this.Columns.Add(column);
            
            // Each of the contract, employment and person filters has a 250-character list column
            // plus From and To columns of 50 characters each. No constraint in the table relates
            // the three.
            column = new System.Data.DataColumn("plContCodeFrom", typeof(string));
            column.MaxLength = 50;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plContCodes", typeof(string));
            column.MaxLength = 250;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plContCodeTo", typeof(string));
            column.MaxLength = 50;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plEmploymentCodeFlt", typeof(string));
            column.MaxLength = 250;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plEmploymentCodeFltFrom", typeof(string));
            column.MaxLength = 50;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plEmploymentCodeFltTo", typeof(string));
            column.MaxLength = 50;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plPersonCodeFlt", typeof(string));
            column.MaxLength = 250;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plPersonCodeFltFrom", typeof(string));
            column.MaxLength = 50;
            this.Columns.Add(column);
            
            column = new System.Data.DataColumn("plPersonCodeFltTo", typeof(string));
            column.MaxLength = 50;
            this.Columns.Add(column);
            
            // Each plID may occur once. All other columns, including the filter and date fields,
            // allow null by default.
            System.Data.DataColumn[] __sysPKColumns = { 
                    this.Columns["plID"]};
            this.PrimaryKey = __sysPKColumns;
        }
    }
}
