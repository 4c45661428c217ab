// Stand-in for the Boo compiler and interpreter, which no registry serves here. A compiler would
// outgrow its callers, so this plain stand-in parses nothing and compiles nothing: every compile
// ends with one error that says so, and the caller reports it through its module's Error.
using System;
using System.Collections.Generic;
using System.Reflection;
using Boo.Lang.Compiler.Ast;
using Boo.Lang.Compiler.IO;

namespace Boo.Lang.Compiler.Ast
{
    public abstract class Node
    {
    }

    public class Module : Node
    {
        public Module(ICompilerInput input) { Input = input; }
        public ICompilerInput Input { get; }
        public Node ModuleClass => null;
    }

    public class CompileUnit : Node
    {
        public List<Module> Modules { get; } = new List<Module>();
    }
}

namespace Boo.Lang.Compiler.IO
{
    public class StringInput : ICompilerInput
    {
        public StringInput(string name, string contents)
        {
            Name = name;
            Contents = contents;
        }

        public string Name { get; }
        public string Contents { get; }
    }
}

namespace Boo.Lang.Compiler.TypeSystem
{
    public interface IEntity
    {
        string FullName { get; }
    }

    public interface IType : IEntity
    {
    }

    public class ModuleEntity : IEntity
    {
        public string FullName => "";
        public Node ModuleClass => null;
    }
}

namespace Boo.Lang.Compiler.Pipelines
{
    public class CompileToMemory : CompilerPipeline
    {
    }
}

namespace Boo.Lang.Compiler
{
    public interface ICompilerInput
    {
        string Name { get; }
    }

    public class CompilerPipeline
    {
    }

    public class CompilerError
    {
        public CompilerError(string message) { Message = message; }
        public string Message { get; }
    }

    public class CompilerParameters
    {
        public List<ICompilerInput> Input { get; } = new List<ICompilerInput>();
        public CompilerPipeline Pipeline { get; set; }
        public bool Ducky { get; set; }
        public List<Assembly> References { get; } = new List<Assembly>();
    }

    public class CompilerContext
    {
        public CompilerContext(CompileUnit unit) { CompileUnit = unit; }
        public CompileUnit CompileUnit { get; }
        public List<CompilerError> Errors { get; } = new List<CompilerError>();
        public Assembly GeneratedAssembly => null;
    }

    public class BooCompiler
    {
        public CompilerParameters Parameters { get; } = new CompilerParameters();

        public CompilerContext Run()
        {
            var unit = new CompileUnit();
            foreach (var input in Parameters.Input)
                unit.Modules.Add(new Boo.Lang.Compiler.Ast.Module(input));
            return Run(unit);
        }

        public CompilerContext Run(CompileUnit unit)
        {
            // The real BooCompiler compiles each module through its pipeline. This stub compiles
            // nothing and adds one error per module, so a unit with no modules returns no errors
            // while GeneratedAssembly is still null.
            var context = new CompilerContext(unit);
            foreach (var module in unit.Modules)
                context.Errors.Add(new CompilerError(module.Input.Name + ": the Boo compiler is not available here."));
            return context;
        }
    }
}

namespace Boo.Lang.Interpreter
{
    using Boo.Lang.Compiler;

    public abstract class AbstractInterpreter
    {
        protected BooCompiler _compiler = new BooCompiler();

        public List<Assembly> References => _compiler.Parameters.References;

        // Nothing runs here, so declarations and values are not kept.
        public void Declare(string name, Type type)
        {
        }

        public void SetValue(string name, object value)
        {
        }

        /// <summary>
        /// The real interpreter parses the input and reports syntax errors. Here the input is only
        /// wrapped in a module, with no errors.
        /// </summary>
        public CompilerContext Parse(ICompilerInput input)
        {
            var unit = new CompileUnit();
            unit.Modules.Add(new Boo.Lang.Compiler.Ast.Module(input));
            return new CompilerContext(unit);
        }

        public CompilerContext EvalCompileUnit(CompileUnit unit) => _compiler.Run(unit);

        public void ExecuteEntryPoint(Assembly asm)
        {
            throw new NotSupportedException("The Boo interpreter is not available here.");
        }

        public static object GetEntity(Node node)
        {
            throw new NotSupportedException("The Boo interpreter is not available here.");
        }
    }

    public class InteractiveInterpreter : AbstractInterpreter
    {
    }
}
