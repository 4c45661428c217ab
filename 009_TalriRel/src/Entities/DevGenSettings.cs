/*
 * Internal serializable name-value pair for general settings, built from untyped values.
 */
using System.Runtime.Serialization;



namespace TalriRel.Entities
{
    [DataContract]
    internal class DevGenSettings
    {
        /// <summary>
        /// Name something like payment priorities in settings area
        /// </summary>
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Value1 { get; set; }


        public DevGenSettings()
        {
        }

        /// <summary>
        /// Both arguments are converted with ToString, so a null argument throws
        /// NullReferenceException, and a boxed 3 becomes "3".
        /// </summary>
        public DevGenSettings(object Name, object Value1)
        {
            this.Name = Name.ToString();
            this.Value1 = Value1.ToString();
        }
    }
}
