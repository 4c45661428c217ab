using AlnoRexWorkflows.Entities;

namespace AlnoRexWMS.Entities
{
    /// <summary>
    /// The members the workflows client adds to the shared entities (006 Entities/User.cs,
    /// WmsInvoiceLine.cs and Model.cs, linked): the user's department, chosen at login, and the
    /// extra fields its document lines and lists use.
    /// </summary>
    public partial class User
    {
        public Department department { get; set; }
    }

    public partial class Item
    {
        public string SystemNotes { get; set; }
        public string ToWDODID { get; set; }
        public string ToWDOCID { get; set; }
        public string SNCodeFrom { get; set; }
        public string mode { get; set; }
        public int groupIndex { get; set; }
        public bool IsSeparator { get; set; }
    }

    public partial class Model
    {
        public string String1 { get; set; }
        public bool Bool1 { get; set; }
    }
}
