/*
 * Tab level of the plan tree, with TabIndex, title and active flag, the parent plan's QuickPlanID
 * and its QuickPlanDD entries.
 */
using System.Collections.ObjectModel;

namespace AlnoRexUser.Entities
{
    public class QuickPlanD
    {
        public string ID { get; set; }
        public int TabIndex { get; set; }
        public string TabTitle { get; set; }
        public bool IsActive { get; set; }

        public string QuickPlanID { get; set; }

        public ObservableCollection<QuickPlanDD> QuickPlanDDs { get; set; }


    }
}
