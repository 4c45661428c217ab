/*
 * Top of a three-level plan tree: a plan with creator and updater names and its QuickPlanD tabs.
 */
using System.Collections.ObjectModel;

namespace AlnoRexUser.Entities
{
    public class QuickPlan
    {
        public string ID { get; set; }

        public string CreatedUsername { get; set; }
        public string UpdatedUsername { get; set; }

        public ObservableCollection<QuickPlanD> QuickPlanDs { get; set; }

    }
}
