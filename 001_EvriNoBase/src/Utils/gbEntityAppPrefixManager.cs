using System;
using System.Linq;

namespace EvriNo.Base.Utils
{
    /// <summary>
    /// Gere os prefixos das aplicações que estão registadas através do atributo gbEntityAppPrefixAttribute
    /// Implementa o singleton pattern
    /// </summary>
    public class gbEntityAppPrefixManager
    {
        /// <summary>
        /// Set once by the static constructor before any member is reached, so Instance is never
        /// null when read.
        /// </summary>
        private static gbEntityAppPrefixManager _Instance;

        static gbEntityAppPrefixManager()
        {
            Instance = new gbEntityAppPrefixManager();
        }

        private object _SyncObj = new object();
        private System.Collections.Specialized.HybridDictionary _Dic = new System.Collections.Specialized.HybridDictionary();

        protected gbEntityAppPrefixManager()
        {
        }

        public static gbEntityAppPrefixManager Instance
        {
            get { return _Instance; }
            private set { _Instance = value; }
        }
    
        /// <summary>
        /// Devolve o prefixo da aplicação a partir do objecto (com base na sua classe) que é passado
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public string GetFromObject(object obj)
        {
            // Throws NullReferenceException when obj is null.
            return GetFromType(obj.GetType());
        }

        /// <summary>
        /// Devolve o prefixo da aplicação associada ao tipo do objecto
        /// </summary>
        /// <param name="t"></param>
        /// <returns></returns>
        public string GetFromType(Type t)
        {
            string klass = t.FullName;

            // One lock covers lookup and insert, because HybridDictionary is not safe for
            // concurrent writers.
            lock (_SyncObj)
            {
                // The cache is keyed by the type's full name, so each type's custom attributes are
                // read only once; a cached null is also kept and reused.
                if (!_Dic.Contains(klass))
                {
                    #region Service Attributes
                    object[] Attributes = t.GetCustomAttributes(typeof(gbEntityAppPrefixAttribute), true);

                    // Only exactly one inherited or declared attribute counts; with none or
                    // several the module prefix is used instead.
                    if (Attributes.Length == 1)
                    {
                        _Dic[klass] = ((gbEntityAppPrefixAttribute)Attributes[0]).Prefix;
                    }
                    else
                    {
                        // The base returns null here, so unmarked types get null unless a subclass
                        // overrides GetModulePrefix.
                        _Dic[klass] = GetModulePrefix();
                    }
                    #endregion
                }

                return (string)_Dic[klass];
            }
        }


        /// <summary>
        /// Determina o prefixo se a partir do namespace (caso o mesmo seja conhecido)
        /// </summary>
        /// <param name="namespace"></param>
        /// <returns></returns>
        public string GetFromNamespace(string @namespace)
        {
            string prefix = "GX";

            string[] sections = @namespace.Split('.');

            if (sections.Length == 0)
                return prefix;

            // Only the first namespace segment matters, compared case-insensitively: "Crm.Sales"
            // gives "CM", "Stock.Items" gives "GX".
            string module = sections[0].ToLower();

            switch (module)
            {
                case "crm":
                    return "CM";
            }

            return prefix;
        }

        /// <summary>
        /// Prefixo a aplicar quando não existe nenhum valor
        /// </summary>
        protected virtual string GetModulePrefix()
        {
            return null;
        }
    }
}
