namespace AlnoRexWorkflows.Entities
{
    /// <summary>
    /// A workflow department (table WFDepartment) with the warehouse it works in. The login lists
    /// the active ones and the chosen one is kept on User.department; its flags decide which
    /// browsers the main window shows.
    /// </summary>
    public class Department
    {
        public string ID { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
        public string WARID { get; set; }
        public string WARNOTES { get; set; }
        public bool isControlDp { get; set; }
        public bool isFinalDest { get; set; }
        public bool isReceiptDp { get; set; }
    }
}
