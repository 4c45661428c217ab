/*
 * Builds the plAdminPoint dataset from a plAdminPoint parent table and a plPointsDet child table.
 * InitMetaData names the dataset, adds both tables, then relates them. The tables must come first
 * because the relation finds them by name. Deserialized instances skip InitMetaData and get no
 * tables from this class.
 */
namespace Britetor.Data.Structure{
    using System;
    using System.Data;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    [global::System.SerializableAttribute()]
    public class plAdminPointDataSet : DalreTix.Base.DataObjects.slDataSet
    {
        public plAdminPointDataSet()
        {
            InitMetaData();
        }
        public plAdminPointDataSet(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                base(info, context)
        {
        }
        
        protected void InitMetaData()
        {
            this.DataSetName = "plAdminPoint";
            this.Tables.Add(new plAdminPointDataTable());
            this.Tables.Add(new plPointsDetDataTable());
            // This relation creates constraints. plID must be unique in plAdminPoint, and every
            // non-null plAdpoID in plPointsDet must match an existing plID. Deletes and key
            // updates cascade to the child rows.
            global::System.Data.DataRelation plAdminPointplIDToplPointsDetplAdpoIDRel = new global::System.Data.DataRelation("plAdminPointplIDToplPointsDetplAdpoIDRel", new global::System.Data.DataColumn[] {
                        this.Tables["plAdminPoint"].Columns["plID"]}, new global::System.Data.DataColumn[] {
                        this.Tables["plPointsDet"].Columns["plAdpoID"]}, true);
            this.Relations.Add(plAdminPointplIDToplPointsDetplAdpoIDRel);
        }
    }
}
