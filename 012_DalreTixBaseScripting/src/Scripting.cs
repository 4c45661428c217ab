/*
 * Compiles a script string into an slScriptModule for one of four languages chosen by the context:
 * C# or Visual Basic through CodeDom in memory, Boo through either an interactive interpreter or
 * an in-memory compiler, and Flee as a dynamic expression. Compile is the single public entry
 * point. It picks the path from the context's language and gives each compiler the same base
 * assemblies plus the context's references. The returned module carries either an error message or
 * the compiled parts together with a copy of the context's variables, so callers must check its
 * error before running it.
 */
using System;
using System.CodeDom;
using System.Reflection;
using System.Collections.Generic;
using System.Text;
using System.CodeDom.Compiler;
using Microsoft.CSharp;
using Microsoft.VisualBasic;
using Boo.Lang.Compiler;
using Boo.Lang.Compiler.IO;
using Boo.Lang.Compiler.Pipelines;
using Boo.Lang.Compiler.TypeSystem;
using Boo.Lang.Interpreter;

using Flee.PublicTypes;

namespace DalreTix.Base.Scripting {
    public static class slScriptingFactory {
        private const string nameSeparator = "$";

        #region CSharp
        private static CodeCompileUnit GenerateScript(string script, slScriptingContext ctx) {
            CodeCompileUnit compileUnit = new CodeCompileUnit();

            CodeNamespace sample = new CodeNamespace("Scripting");
            compileUnit.Namespaces.Add(sample);

            // Add the new namespace import for the System namespace.
            sample.Imports.Add(new CodeNamespaceImport("System"));
            sample.Imports.Add(new CodeNamespaceImport("System.Data"));
            // Declare a new type called ScriptModule.
            CodeTypeDeclaration classType = new CodeTypeDeclaration("ScriptModule");
            classType.IsClass = true;
            sample.Types.Add(classType);

            // Declare the constructor
            CodeConstructor constructor = new CodeConstructor();
            constructor.Attributes =
                MemberAttributes.Public;
            CodeParameterDeclarationExpression parameterDec =
                new CodeParameterDeclarationExpression(typeof(Dictionary<string, object>), "Vars");
            constructor.Parameters.Add(parameterDec);

            if (script != string.Empty) {
                CodeSnippetTypeMember snippet = new CodeSnippetTypeMember(script);
                snippet.LinePragma = new CodeLinePragma("Script" + nameSeparator + "User", 1);
                classType.Members.Add(snippet);
            }

            return compileUnit;
        }
        #endregion

        /// <summary>
        /// Both providers are asked for the v4.0 compiler. Any other language yields null, but
        /// Compile only calls this for CSharp and Vb.
        /// </summary>
        private static CodeDomProvider GetProvider(slScriptingContext ctx) {
            switch (ctx.ScriptLanguage) {
                case slScriptingLang.CSharp:
                    return new Microsoft.CSharp.CSharpCodeProvider(new Dictionary<string, string>() { { "CompilerVersion", "v4.0" } });
                case slScriptingLang.Vb:
                    return new Microsoft.VisualBasic.VBCodeProvider(new Dictionary<string, string>() { { "CompilerVersion", "v4.0" } });
                default:
                    return null;
            }
        }

        private static void AddReference(System.CodeDom.Compiler.CompilerParameters prms, Assembly asm) {
            string path = asm.Location;
            if ((path.Length == 0 || asm.FullName.IndexOf("Version=0.0.0.0") != -1) && asm.FullName.IndexOf(".Schema") == -1)
                return;
            if (!prms.ReferencedAssemblies.Contains(path)) {
                prms.ReferencedAssemblies.Add(path);
            }
        }
        /// <summary>
        /// Uses the same filter as AddReference but without the ".Schema" exception. Duplicates are
        /// detected by the Assembly object rather than by its path.
        /// </summary>
        private static void AddBooReference(Boo.Lang.Compiler.CompilerParameters prms, Assembly asm) {
            string path = asm.Location;
            if ((path.Length == 0 || asm.FullName.IndexOf("Version=0.0.0.0") != -1) || prms.References.Contains(asm))
                return;
            prms.References.Add(asm);
        }

        /// <summary>
        /// Keeps only the text after the last backslash of the error's file name and swaps the
        /// separator for a dot. For example, C:\tmp\Script$User becomes Script.User, which gives
        /// "Script error in Script.User line: 3 column: 5 ..." followed by the compiler text.
        /// </summary>
        private static string GetErrorMessage(System.CodeDom.Compiler.CompilerError error) {
            string name = error.FileName;
            int ind = name.LastIndexOf("\\");
            string fname = name.Substring(ind + 1).Replace(nameSeparator, ".");
            return string.Format("Script error in {0} line: {1} column: {2} {3}"
                , fname
                , error.Line.ToString()
                , error.Column.ToString()
                , error.ErrorText
                );
        }

        /// <summary>
        /// Returns a module on every path. On failure only _Error is filled. On success the
        /// compiled parts are set along with a copy of the context's variables, so later changes to
        /// the context's dictionary do not reach the module. An unlisted language leaves everything
        /// but _Lang unset.
        /// </summary>
        public static slScriptModule Compile(string script, slScriptingContext context) {
            slScriptModule scriptEngine = new slScriptModule();
            scriptEngine._Lang = context.ScriptLanguage;
            CodeDomProvider provider;
            switch (context.ScriptLanguage) {
                case slScriptingLang.CSharp:
                case slScriptingLang.Vb:
                    provider = GetProvider(context);
                    System.CodeDom.Compiler.CompilerParameters options = new System.CodeDom.Compiler.CompilerParameters();
                    options.GenerateInMemory = true;
                    // The core library, System and System.Data assemblies, plus this assembly, are
                    // always referenced so scripts can use them and the scripting types.
                    AddReference(options, typeof(int).Assembly);
                    AddReference(options, typeof(System.ComponentModel.Component).Assembly);
                    AddReference(options, typeof(System.Data.DataSet).Assembly);
                    AddReference(options, Assembly.GetExecutingAssembly());

                    // An exception from any one extra reference is swallowed, so a single unusable
                    // assembly does not stop the compile.
                    foreach (Assembly asm in context.References) {
                        try {
                            AddReference(options, asm);
                        } catch {
                        }
                    }

                    CompilerResults results = null;
                    results = provider.CompileAssemblyFromSource(options, new string[] { script });
                    // All error messages are joined without a separator into _Error. Warnings
                    // alone do not count as failure, since only HasErrors is tested.
                    if (results != null && results.Errors.HasErrors) {
                        StringBuilder sb = new StringBuilder();
                        for (int i = 0; i < results.Errors.Count; i++) {
                            sb.Append(GetErrorMessage(results.Errors[i]));
                        }
                        scriptEngine._Error = sb.ToString();
                    } else {
                        scriptEngine._Variables = new Dictionary<string, object>(context._Variables);
                        scriptEngine._GeneratedAssembly = results.CompiledAssembly;
                    }
                    break;
                case slScriptingLang.Boo:
                    // Fills in default options on the caller's context, so compiling changes the
                    // context itself.
                    if (context.CompilerOptions == null)
                        context.CompilerOptions = new slBooCompilerOptions();
                    // Defaults to the interpreter path when the options are of some other type.
                    bool treatAsVariables = true;
                    if (context.CompilerOptions is slBooCompilerOptions) {
                        treatAsVariables = (context.CompilerOptions as slBooCompilerOptions).TreatNamedArgsAsVariables;
                    }
                    if (treatAsVariables) {
                        booInterpreter interp = new booInterpreter();

                        interp.References.Add(typeof(int).Assembly);
                        interp.References.Add(typeof(System.ComponentModel.Component).Assembly);
                        interp.References.Add(typeof(System.Data.DataSet).Assembly);
                        interp.References.Add(Assembly.GetExecutingAssembly());

                        // add references. ignore bind errors
                        foreach (Assembly asm in context.References) {
                            try {
                                AddBooReference(interp.compiler.Parameters, asm);
                            } catch {
                            }
                        }

                        // Declarations are made before values are set, so each variable has a
                        // typed slot. Exit is declared and set the same way, so the script can
                        // refer to it by name.
                        foreach (KeyValuePair<string, Type> pair in context._Declarations) {
                            interp.Declare(pair.Key, pair.Value);
                        }

                        foreach (KeyValuePair<string, object> pair in context._Variables) {
                            interp.SetValue(pair.Key, pair.Value);
                        }

                        // declare and set compiler Exit function
                        interp.Declare("Exit", typeof(slBooExit));
                        slBooExit be = new slBooExit();
                        interp.SetValue("Exit", be);

                        // A fresh GUID names the input, so each compile gets a distinct input
                        // name.
                        var interpCompiler = interp.Parse(new StringInput(Guid.NewGuid().ToString(), script));
                        var compiler = interp.compiler.Run(interpCompiler.CompileUnit);
                        // Only the first error message is kept.
                        if (compiler.Errors.Count > 0) {// show errors
                            scriptEngine._Error = compiler.Errors[0].Message;
                        } else {
                            // Runs only after a successful compile and binds the generated module
                            // to this interpreter before the module is returned. _Tag then holds,
                            // in this order, the interpreter, the parsed compile unit and the Exit
                            // object.
                            interp.init(compiler.CompileUnit, compiler.GeneratedAssembly);
                            scriptEngine._Tag = new object[] { 
                            interp 
                        , interpCompiler.CompileUnit
                        , be
                    };
                            scriptEngine._GeneratedAssembly = compiler.GeneratedAssembly;
                            scriptEngine._Variables = new Dictionary<string, object>(context._Variables);
                        }
                    } else {

                        // Without variable handling, the script is compiled straight to an
                        // in-memory assembly. The context's declarations and variables are not
                        // given to the compiler here, though the variables are still copied onto
                        // the module.
                        BooCompiler comp = new BooCompiler();
                        comp.Parameters.Input.Add(new StringInput("<script>", script));
                        comp.Parameters.Pipeline = new Boo.Lang.Compiler.Pipelines.CompileToMemory();
                        // Turns on Boo's duck typing, so members that are not known at compile
                        // time are resolved at run time.
                        comp.Parameters.Ducky = true;
                        comp.Parameters.References.Add(typeof(int).Assembly);
                        comp.Parameters.References.Add(typeof(System.ComponentModel.Component).Assembly);
                        comp.Parameters.References.Add(typeof(System.Data.DataSet).Assembly);
                        comp.Parameters.References.Add(Assembly.GetExecutingAssembly());

                        // add references. ignore bind errors
                        foreach (Assembly asm in context.References) {
                            try {
                                AddBooReference(comp.Parameters, asm);
                            } catch {
                            }
                        }

                        // make it so
                        var comp2 = comp.Run();
                        // Success is judged by whether an assembly was produced. If there is
                        // neither an assembly nor an error, nothing is set on the module. The
                        // compiler options are kept on the module only on this path.
                        if (comp2.GeneratedAssembly != null) {
                            scriptEngine._CompOptions = context.CompilerOptions;
                            scriptEngine._GeneratedAssembly = comp2.GeneratedAssembly;
                            scriptEngine._Variables = new Dictionary<string, object>(context._Variables);
                        } else if (comp2.Errors.Count > 0) {
                            scriptEngine._Error = comp2.Errors[0].Message;
                        }
                    }
                    break;
                case slScriptingLang.Flee:
                    ExpressionContext exCtx;
                    // With an owner object, its members can be used in the expression directly.
                    if (context.OwnerClass != null) {
                        exCtx = new ExpressionContext(context.OwnerClass);
                    } else {
                        exCtx = new ExpressionContext();
                    }

                    // Real literals such as 1.5 are read as decimal rather than double.
                    exCtx.Options.RealLiteralDataType = RealLiteralDataType.Decimal;

                    // Importing Math lets expressions call its static methods, such as Round,
                    // without a prefix.
                    exCtx.Imports.AddType(typeof(Math));

                    foreach (KeyValuePair<string, Type> pair in context._Declarations) {
                        // Types from the core library, whose module scope name is
                        // CommonLanguageRuntimeLibrary, are not imported; every other declared
                        // type is.
                        if (pair.Value.Module.ScopeName != "CommonLanguageRuntimeLibrary") {
                            exCtx.Imports.AddType(pair.Value);
                        }
                    }

                    foreach (KeyValuePair<string, object> pair in context._Variables) {
                        exCtx.Variables[pair.Key] = pair.Value;
                    }
                    // Only compile exceptions become _Error; any other exception from Flee reaches
                    // the caller. On success the dynamic expression is the only item in _Tag.
                    try {
                        IDynamicExpression handle = exCtx.CompileDynamic(script);

                        scriptEngine._Tag = new object[] { handle };
                        scriptEngine._Variables = new Dictionary<string, object>(context._Variables);
                    } catch (ExpressionCompileException compileEx) {
                        scriptEngine._Error = compileEx.Message;
                    }
                    break;
            }

            return scriptEngine;
        }

        /// <summary>
        /// Exposes the interpreter's protected compiler so Compile can run it and add references to
        /// its parameters.
        /// </summary>
        private class booInterpreter : Boo.Lang.Interpreter.InteractiveInterpreter {
            public BooCompiler compiler { get { return _compiler; } }
            private static Type GetGeneratedType(Assembly asm, IType type) {
                return asm.GetType(((IEntity)type).FullName);
            }
            private static ModuleEntity GetModuleEntity(Boo.Lang.Compiler.Ast.Module module) {
                return (ModuleEntity)AbstractInterpreter.GetEntity(module);
            }
            /// <summary>
            /// Takes the first module of the compile unit and finds the Type generated for its
            /// module class by full name in the assembly. It then stores this interpreter in that
            /// type's static ParentInterpreter field.
            /// </summary>
            public void init(Boo.Lang.Compiler.Ast.CompileUnit cu, Assembly asm) {
                Boo.Lang.Compiler.Ast.Module module = cu.Modules[0];
                Type module_type = GetGeneratedType(asm, (IType)AbstractInterpreter.GetEntity(GetModuleEntity(module).ModuleClass));
                module_type.GetField("ParentInterpreter").SetValue(null, this);
            }
        }
    }

    /// <summary>
    /// Selects the branch Compile takes; CSharp and Vb share the CodeDom path.
    /// </summary>
    public enum slScriptingLang {
        CSharp,
        Vb,
        Boo,
        Flee
    }

}
