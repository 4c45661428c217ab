/*
 * Leaf entry of the plan tree, placed by ItemIndex under the tab named by QuickPlanDID, with Sto
 * fields and an active flag.
 */
namespace AlnoRexUser.Entities
{
    public class QuickPlanDD
    {
        public string ID { get; set; }

        public int ItemIndex {get; set; }
        public string QuickPlanDID { get; set; }

        public string StoID { get; set; }
        public string StoCode { get; set; }
        public string StoNotes { get; set; }

        public bool IsActive { get; set; }


    }
}
