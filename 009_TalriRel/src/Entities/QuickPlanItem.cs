/*
 * Data contract that places one MyItem value on a plan grid by TabIndex and ItemIndex, with the
 * tab title alongside; myItem stays null until assigned.
 */
using System.Linq.Expressions;

using System.Runtime.Serialization;
using System.ServiceModel.Web;

namespace TalriRel.Entities
{
    [DataContract]
    public class QuickPlanItem 
    {
        #region MyProperties

        [DataMember]
        public string ID { get; set; }
        [DataMember]
        public int TabIndex { get; set; }
        [DataMember]
        public string TabTitle { get; set; }
        [DataMember]
        public int ItemIndex { get; set; }

        [DataMember]
        public MyItem myItem { get; set; }

   
        #endregion
    }
}
