/*
 * Holds a prepared script and runs it. Run dispatches on _Lang: a non-Boo script with a generated
 * assembly calls static ScriptModule.ProgramMain with the variable dictionary. A Boo script either
 * pushes variables into an interactive interpreter kept in _Tag, or calls
 * _script_Module.ProgramMain. A Flee script copies variables into the expression context and
 * evaluates it. _Tag is an object array whose slots depend on the language. After an error or
 * Dispose, Run returns default(T).
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Flee.PublicTypes;
using Boo.Lang.Interpreter;
using Boo.Lang.Compiler.Ast;
using Boo.Lang.Compiler;

namespace DalreTix.Base.Scripting
{
    public class slBaseScriptModule<T>:IDisposable
    {
        bool disposed = false;

        internal object _Tag;
        internal slScriptingLang _Lang;
        internal slCompilerOptions _CompOptions;
        internal string _Error;
        internal Assembly _GeneratedAssembly;
        internal Dictionary<string, object> _Variables;

        /// <summary>
        /// Only names already in _Variables are updated; unknown names are ignored. After Dispose,
        /// _Variables is null and this throws.
        /// </summary>
        public void SetVariable(string name, object value)
        {
            if (_Variables.ContainsKey(name))
            {
                _Variables[name] = value;
            }
        }

        public Assembly GeneratedAssembly
        {
            get { return _GeneratedAssembly; }
        }

        public string Error
        {
            get { return _Error; }
        }

        public virtual T Run()
        {
            if (Error == null && !disposed)
            {
                if (GeneratedAssembly != null && _Lang != slScriptingLang.Boo)
                {
                    Type t = GeneratedAssembly.GetType("ScriptModule");
                    // ProgramMain may be public or non-public but must be static; it receives the
                    // whole variable dictionary as one argument.
                    MethodInfo mi = t.GetMethod("ProgramMain", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static);
                    return (T)mi.Invoke(null, new object[] { _Variables });
                }
                else
                {
                    if (_Lang == slScriptingLang.Boo)
                    {
                        // Defaults to true when the options are null or not Boo-specific, since
                        // "is" is false in both cases.
                        bool treatAsVariables = true;
                        if (_CompOptions is slBooCompilerOptions)
                        {
                            treatAsVariables = (_CompOptions as slBooCompilerOptions).TreatNamedArgsAsVariables;
                        }
                        if (treatAsVariables)
                        {
                            // Boo _Tag layout: slot 0 is the interpreter, slot 1 the compile unit,
                            // slot 2 the slBooExit that receives the result.
                            InteractiveInterpreter ii = (_Tag as object[])[0] as InteractiveInterpreter;
                            slBooExit exit = (slBooExit)(_Tag as object[])[2];
                            foreach (KeyValuePair<string, object> me in _Variables)
                            {
                                ii.SetValue(me.Key, me.Value);
                            }
                            
                            // The first run evaluates the compile unit and keeps its assembly;
                            // later runs only execute that assembly's entry point.
                            if (GeneratedAssembly == null)
                            {
                                CompileUnit cu = (_Tag as object[])[1] as CompileUnit;
                                CompilerContext result = ii.EvalCompileUnit(cu);
                                _GeneratedAssembly = result.GeneratedAssembly;
                            }
                            else
                            {

                                ii.ExecuteEntryPoint(GeneratedAssembly);
                            }
                            return (T)exit.Result;
                        }
                        else
                        {
                            Type t = GeneratedAssembly.GetType("_script_Module");
                            MethodInfo mi = t.GetMethod("ProgramMain");
                            return (T)mi.Invoke(null, new object[] { _Variables });
                        }

                    }
                    else
                    {
                        if (_Lang == slScriptingLang.Flee)
                        {
                            IDynamicExpression idy = (_Tag as object[])[0] as IDynamicExpression;
                            foreach (KeyValuePair<string,object> me in _Variables)
                            {
                                idy.Context.Variables[me.Key] = me.Value;
                            }
                            // Boxing through object lets the evaluated value be unboxed to T; a
                            // value of another type throws InvalidCastException.
                            return (T)(object)idy.Evaluate();
                        }
                    }
                }
            }
            return default(T);
        }

        /// <summary>
        /// Safe to call repeatedly; once disposed, Run returns default(T) without executing.
        /// </summary>
        public void Dispose()
        {
            if (!disposed)
            {
                disposed = true;
                _Tag = null;
                if (_Variables != null)
                {
                    _Variables.Clear();
                }
                _Variables = null;
                _GeneratedAssembly = null;
            }
        }
    }
}
