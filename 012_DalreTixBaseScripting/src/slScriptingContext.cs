/*
 * Collects everything a script needs before compilation: referenced assemblies, imports, declared
 * variable types and their values, target language, compiler options and an owner object. A
 * variable must be declared with Declare before SetVariable accepts a value. Dispose clears and
 * nulls every collection, so later calls through the properties or methods fail.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.CodeDom.Compiler;
using Microsoft.CSharp;
using Boo.Lang.Interpreter;
using Boo.Lang.Compiler.Pipelines;
using Boo.Lang.Compiler.Ast;
using Boo.Lang.Compiler;

namespace DalreTix.Base.Scripting
{
    public class slScriptingContext : IDisposable
    {
        #region _IDisposable Member_

        bool disposed = false;

        #endregion

        #region _Fields_

        internal List<Assembly> _References = new List<Assembly>();
        internal List<string> _Imports = new List<string>();
        internal Dictionary<string, Type> _Declarations = new Dictionary<string, Type>();
        internal Dictionary<string, object> _Variables = new Dictionary<string, object>();

        public slCompilerOptions CompilerOptions;

        #endregion

        #region _Properties_

        public List<Assembly> References
        {
            get { return _References; }
        }
        public List<string> Imports
        {
            get { return _Imports; }
        }

        public slScriptingLang ScriptLanguage { get; set; }

        public object OwnerClass { get; set; }

        #endregion


        #region _Methods_

        /// <summary>
        /// Redeclaring a name replaces its type but leaves any stored value unchanged.
        /// </summary>
        public void Declare(string name, Type type)
        {
            _Declarations[name] = type;
        }
        /// <summary>
        /// The value is not checked against the declared type, and null is accepted.
        /// </summary>
        public void SetVariable(string name, object value)
        {
            if (_Declarations.ContainsKey(name))
            {
                _Variables[name] = value;
            }
            else
            {
                throw new Exception("Variable must be declared first.");
            }
        }
        /// <summary>
        /// Returns null both for names never set and for names set to null.
        /// </summary>
        public object GetVariable(string name)
        {
            object ov = null;
            _Variables.TryGetValue(name, out ov);
            return ov;
        }


        /// <summary>
        /// No duplicate check; the same assembly can be added more than once.
        /// </summary>
        public void AddReference(Assembly asm)
        {
            _References.Add(asm);
        }
        public void AddImport(string import)
        {
            _Imports.Add(import);
        }

        /// <summary>
        /// After this, the References and Imports properties return null and the methods throw
        /// NullReferenceException.
        /// </summary>
        public void Dispose()
        {
            if (!disposed)
            {
                disposed = true;

                _Variables.Clear();
                _Imports.Clear();
                _References.Clear();
                _Declarations.Clear();

                _Variables = null;
                _Imports = null;
                _References = null;
                _Declarations = null;

            }
        }      
        #endregion
    }
}
