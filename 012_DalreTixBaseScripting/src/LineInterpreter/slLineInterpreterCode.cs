/*
 * Holds one serializable script unit: source code, language tag, extra references and imports,
 * resources, and a Guid ID. A new instance gets a fresh ID and starts with the VB template as its
 * code. The compiler caches compiled types by ID, so the ID identifies the compiled result. Infos
 * is excluded from serialization and is re-created by the deserialization callback.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DalreTix.Base.Scripting.LineInterpreter
{
    [Serializable]
    public class slLineInterpreterCode : IDeserializationCallback
    {
        [NonSerialized]
        public Dictionary<string, object> Infos = new Dictionary<string, object>();

        public Dictionary<string, string> Resources;
        public slLineInterpreterCode()
        {
            ID = Guid.NewGuid();
            References = new List<string>();
            Imports = new List<string>();
            Resources = new Dictionary<string, string>();
            // Language must be set before GetTemplate is called, since the template is chosen from
            // it.
            Language = "VBNET";
            Code = GetTemplate();
        }

        public string Code { get; set; }
        public Guid ID { get; set; }
        public string Language { get; set; }
        public List<string> References { get; set; }
        public List<string> Imports { get; set; }
        

        /// <summary>
        /// The match is case-sensitive, and any value other than "VBNET" or "C#" falls back to the
        /// VB template.
        /// </summary>
        public string GetTemplate()
        {
            switch(Language)
            {
                case "VBNET":
                    return NonLocalizable.liTemplateVB;
                case "C#":
                    return NonLocalizable.liTemplateCSharp;
            }
            return NonLocalizable.liTemplateVB;
        }

        /// <summary>
        /// Restores collections left null after deserialization, References included.
        /// </summary>
        void IDeserializationCallback.OnDeserialization(object sender)
        {
            if (References == null) References = new List<string>();
            if (Imports == null) Imports = new List<string>();
            if (Resources == null) Resources = new Dictionary<string, string>();
            if (Infos == null) Infos = new Dictionary<string, object>();
        }
    }
}
