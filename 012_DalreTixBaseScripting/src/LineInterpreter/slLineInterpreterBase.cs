/*
 * Supplies the default compiler inputs for line-interpreter scripts: assembly file paths,
 * namespace imports, and the context type that generated classes derive from. The constructor
 * fills both lists through the overridable SetReferences and SetImports hooks. Derived classes add
 * entries with AddReference and AddImport, which drop case-insensitive duplicates. The compiler
 * reads References, Imports, ContextType and TempFolder from an instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DalreTix.Base.Scripting.LineInterpreter
{
    public class slLineInterpreterBase
    {
        public slLineInterpreterBase()
        {
            // Both lists must exist before the virtual hooks run, because AddReference and
            // AddImport read them; overrides run before a derived constructor's body.
            References = new List<string>();
            Imports = new List<string>();
            SetReferences();
            SetImports();
        }

        public virtual Type ContextType()
        {
            return typeof(slLineInterpreterContextBase);
        }

        public string TempFolder { get; set; }

        internal List<string> References { get; set; }
        internal List<string> Imports { get; set; }

        protected virtual void SetReferences()
        {
            AddReference(typeof(int).Assembly.Location);
            AddReference(typeof(slLineInterpreterContextBase).Assembly.Location);
            // Uses the runtime type, so a derived interpreter in another assembly gets its own
            // assembly referenced; when it is the same as the next line's assembly, AddReference
            // drops the repeat.
            AddReference(this.GetType().Assembly.Location);
            AddReference(typeof(slLineInterpreterBase).Assembly.Location);
            AddReference(typeof(System.Data.DataSet).Assembly.Location);
            AddReference(typeof(System.Xml.Serialization.IXmlSerializable).Assembly.Location);
        }

        protected virtual void SetImports()
        {
            AddImport("System");
            AddImport("System.Data");
            AddImport("System.Collections.Generic");
        }

        protected void AddReference(string cref)
        {
            // Paths are compared after ToUpper, so "C:\A.dll" and "c:\a.dll" count as one entry.
            if(References.FirstOrDefault(p=>p.ToUpper()==cref.ToUpper())==null)
            {
                References.Add(cref);
            }
        }
        protected void AddImport(string cimp)
        {
            if(Imports.FirstOrDefault(p=>p.ToUpper()==cimp.ToUpper())==null)
            {
                Imports.Add(cimp);
            }
            
        }
    }
}
