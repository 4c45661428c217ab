/*
 * Turns an slLineInterpreterCode into a runtime Type. It fills a language template with import
 * lines, the user code, a numbered class name and the context base type. It then writes the result
 * to a temp file and compiles it in memory with CodeDom. One process-wide Instance caches types by
 * code ID under a lock, so each ID compiles once and later edits to Code under the same ID return
 * the cached type. GetImports and GetReferences build similar lists without compiling.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.CodeDom.Compiler;
using Microsoft.CSharp;
using Microsoft.VisualBasic;
using System.IO;
using System.Reflection;

namespace DalreTix.Base.Scripting.LineInterpreter
{
    public class slLineInterpreterCompiler
    {
        /// <summary>
        /// Private constructor; the only instance is the one the static constructor creates.
        /// </summary>
        private slLineInterpreterCompiler()
        {
        }
        /// <summary>
        /// Guards _Cache and _ClassesMet; CompileType runs inside this lock, so compilations happen
        /// one at a time and never write the temp file concurrently.
        /// </summary>
        private object _SyncObj = new object();
        private Dictionary<Guid, Type> _Cache = new Dictionary<Guid, Type>();
        /// <summary>
        /// Numbers generated classes; the third compilation produces slDynamicClass3.
        /// </summary>
        private int _ClassesMet = 0;
        public static slLineInterpreterCompiler Instance { get; private set; }

        static slLineInterpreterCompiler()
        {
            Instance = new slLineInterpreterCompiler();
        }

        /// <summary>
        /// Puts the language namespace first, then the interpreter's imports, then the code's,
        /// dropping exact (case-sensitive) repeats; any language other than "VBNET" is treated as
        /// C#.
        /// </summary>
        public List<string> GetImports(slLineInterpreterBase li, slLineInterpreterCode code)
        {
            List<string> imp = new List<string>();
            if(code.Language=="VBNET")
            {
                imp.Add("Microsoft.VisualBasic");
            }
            else
            {
                imp.Add("Microsoft.CSharp");
            }
            for (int i = 0; i < li.Imports.Count; i++)
            {
                if (!imp.Contains(li.Imports[i]))
                {
                    imp.Add(li.Imports[i]);
                }
            }
            for (int i = 0; i < code.Imports.Count; i++)
            {
                if (!imp.Contains(code.Imports[i]))
                {
                    imp.Add(code.Imports[i]);
                }
            }
            return imp;

        }
        public List<string> GetReferences(slLineInterpreterBase li, slLineInterpreterCode code)
        {
            List<string> refs = new List<string>();
            if(code.Language=="VBNET")
            {
                refs.Add("Microsoft.VisualBasic.dll");
            }
            else
            {
                refs.Add("Microsoft.CSharp.dll");
            }
            for (int i = 0; i < li.References.Count; i++)
            {
                if (!refs.Contains(li.References[i]))
                {
                    refs.Add(li.References[i]);
                }
            }
            for (int i = 0; i < code.References.Count; i++)
            {
                // Assembly.Load resolves the stored name to a file path and loads it into the
                // current AppDomain; a name that cannot be found throws.
                string fname = Assembly.Load(code.References[i]).Location;
                if (!refs.Contains(fname))
                {
                    refs.Add(fname);
                }
            }
            return refs;
        }
        public string GetInheritClass(slLineInterpreterBase li, slLineInterpreterCode code)
        {
            return li.ContextType().FullName;
        }
        /// <summary>
        /// If CompileType throws, nothing is stored, so failing code is compiled again on the next
        /// call.
        /// </summary>
        public Type Compile(slLineInterpreterBase li, slLineInterpreterCode code)
        {
            lock(_SyncObj)
            {
                if(!_Cache.ContainsKey(code.ID))
                {
                    _Cache[code.ID] = CompileType(li, code);
                }
                return _Cache[code.ID];
            }
        }

        private Type CompileType(slLineInterpreterBase li, slLineInterpreterCode code)
        {
            // Only "C#" selects the C# provider; every other value uses the VB provider.
            CodeDomProvider p = null;
            switch(code.Language)
            {
                case "C#":
                    p = new CSharpCodeProvider(new Dictionary<string, string>() { { "CompilerVersion", "v4.0" } });
                    break;
                default:
                    p = new VBCodeProvider(new Dictionary<string, string>() { { "CompilerVersion", "v4.0" } });
                    break;
            }

            // The finally block disposes the provider on both success and compile failure.
            try
            {
                List<string> imports = new List<string>();
                CompilerParameters cprms = new CompilerParameters();
                string tpl = NonLocalizable.liCodeTemplateVB;
                string sourceFileName = "DynamicClass.vb";
                if(code.Language=="VBNET")
                {
                    AddReference(cprms, "Microsoft.VisualBasic.dll");
                    AddImport(imports, "Microsoft.VisualBasic");
                }
                else
                {
                    AddReference(cprms, "Microsoft.CSharp.dll");
                    AddImport(imports, "Microsoft.CSharp");

                    tpl = NonLocalizable.liCodeTemplateCSharp;
                    sourceFileName = "DynamicClass.cs";
                }
                for (int i = 0; i < li.References.Count; i++)
                {
                    AddReference(cprms, li.References[i]);
                }
                for (int i = 0; i < code.References.Count; i++)
                {
                    AddReference(cprms, Assembly.Load(code.References[i]).Location);
                }
                for (int i = 0; i < li.Imports.Count; i++)
                {
                    AddImport(imports, li.Imports[i]);
                }
                for (int i = 0; i < code.Imports.Count; i++)
                {
                    AddImport(imports, code.Imports[i]);
                }

                // Incremented before use, so names start at slDynamicClass1; a failed compilation
                // still consumes a number.
                _ClassesMet++;

                // With no imports, the $Imports placeholder is removed rather than left in the
                // source.
                if (imports.Count > 0)
                {
                    StringBuilder sb = new StringBuilder();
                    for (int i = 0; i < imports.Count; i++)
                    {
                        if(code.Language=="VBNET")
                        {
                            sb.Append("Imports ");
                        }
                        else
                        {
                            sb.Append("using ");
                        }
                        sb.Append(imports[i]);
                        if(code.Language!="VBNET")
                        {
                            sb.Append(";");
                        }
                        sb.Append(Environment.NewLine);
                    }
                    tpl = tpl.Replace("$Imports", sb.ToString());
                }
                else
                {
                    tpl = tpl.Replace("$Imports", string.Empty);
                }
                string[] header=tpl.Substring(0, tpl.IndexOf("$Code")).Split(new string[] { Environment.NewLine }, StringSplitOptions.None);

                tpl = tpl.Replace("$Code", code.Code);
                // This name must match the GetType lookup at the end of the method.
                tpl = tpl.Replace("$Class", "slDynamicClass" + _ClassesMet.ToString());
                tpl = tpl.Replace("$InheritsClass", li.ContextType().FullName);


                // A null TempFolder makes Path.Combine throw; the subfolder is created on first
                // use.
                string tempFolder = Path.Combine(li.TempFolder, "LineInterpreter\\");
                if (!Directory.Exists(tempFolder))
                {
                    Directory.CreateDirectory(tempFolder);
                }

                tempFolder = Path.Combine(tempFolder, sourceFileName);
                // The file name is fixed per language, so each compilation overwrites the previous
                // source.
                File.WriteAllText(tempFolder, tpl);
                
                cprms.GenerateInMemory = true;
                cprms.GenerateExecutable = false;

                CompilerResults cr = p.CompileAssemblyFromFile(cprms, new string[] { tempFolder });


                // Errors also holds warnings, and every entry is written into the message, not
                // only errors.
                if (cr.Errors.HasErrors)
                {
                    StringBuilder sb = new StringBuilder();
                    for (int i = 0; i < cr.Errors.Count; i++)
                    {
                        sb.Append(string.Format("Line {0}, Column {1}", cr.Errors[i].Line-header.Length+1, cr.Errors[i].Column));
                        sb.Append(Environment.NewLine);
                        sb.Append(cr.Errors[i].ErrorText);
                        sb.Append(Environment.NewLine);
                    }
                    throw new Exception(sb.ToString());
                }
                // The lookup uses no namespace, so the template must declare the class at top
                // level for this to return a type.
                return cr.CompiledAssembly.GetType("slDynamicClass" + _ClassesMet.ToString());
            }
            finally
            {
                p.Dispose();
            }
        }

        /// <summary>
        /// Compares after ToUpper, unlike GetImports, so "system" and "System" count as one import.
        /// </summary>
        private void AddImport(List<string> imports, string importName)
        {
            if (imports.Count(p => p.ToUpper() == importName.ToUpper()) == 0)
            {
                imports.Add(importName);
            }
        }

        /// <summary>
        /// StringCollection.Contains is case-sensitive, so paths that differ only in case are both
        /// added.
        /// </summary>
        private void AddReference(CompilerParameters cprms, string fname)
        {
            if(!cprms.ReferencedAssemblies.Contains(fname))
            {
                cprms.ReferencedAssemblies.Add(fname);
            }
        }
    }
}
