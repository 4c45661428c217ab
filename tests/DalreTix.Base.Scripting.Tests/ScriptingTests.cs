/*
 * Checks slScriptingFactory.Compile for C# and Flee. A context declares each variable with its
 * type and gives it a value. Compile returns a module whose Error is null on success, and
 * SetVariable changes an input between Run calls. Compile failures show only through Error, with
 * Run giving null.
 */
using DalreTix.Base.Scripting;
using Xunit;

public class ScriptingTests
{
    /// <summary>
    /// The C# script is a ScriptModule class whose static ProgramMain gets the variables as a
    /// dictionary; it returns x times two.
    /// </summary>
    private const string CSharpScript =
        "using System.Collections.Generic;\n" +
        "public class ScriptModule {\n" +
        "  public static object ProgramMain(Dictionary<string, object> vars) { return (int)vars[\"x\"] * 2; }\n" +
        "}\n";

    [Fact]
    public void CSharpScriptRunsWithTheVariableSetOnTheModule()
    {
        var context = new slScriptingContext { ScriptLanguage = slScriptingLang.CSharp };
        context.Declare("x", typeof(int));
        context.SetVariable("x", 1);
        var module = slScriptingFactory.Compile(CSharpScript, context);
        Assert.Null(module.Error);
        // The module's value overrides the 1 set on the context: 21 * 2 = 42.
        module.SetVariable("x", 21);
        Assert.Equal(42, module.Run());
    }

    [Fact]
    public void CSharpScriptWithOnlyAWarningCompilesAndRuns()
    {
        var context = new slScriptingContext { ScriptLanguage = slScriptingLang.CSharp };
        context.Declare("x", typeof(int));
        context.SetVariable("x", 4);
        // The unused local only causes a warning, which must leave Error null: 4 * 2 = 8.
        var module = slScriptingFactory.Compile(CSharpScript.Replace("{ return", "{ int unused = 0; return"), context);
        Assert.Null(module.Error);
        Assert.Equal(8, module.Run());
    }

    [Fact]
    public void CSharpSyntaxErrorIsReportedThroughErrorAndRunGivesNothing()
    {
        var context = new slScriptingContext { ScriptLanguage = slScriptingLang.CSharp };
        var module = slScriptingFactory.Compile("public class ScriptModule { int }", context);
        Assert.Contains("Script error in", module.Error);
        // A syntax error does not throw; it is reported through Error, and Run then gives null.
        Assert.Null(module.Run());
    }

    [Fact]
    public void FleeExpressionUsesVariablesAndDecimalLiterals()
    {
        var context = new slScriptingContext { ScriptLanguage = slScriptingLang.Flee };
        context.Declare("price", typeof(decimal));
        context.SetVariable("price", 10m);
        var module = slScriptingFactory.Compile("price * 1.5 + Abs(-2)", context);
        Assert.Null(module.Error);
        // 10 * 1.5 + Abs(-2) = 15 + 2 = 17 as a decimal; with price at 2 the result is 3 + 2 = 5.
        Assert.Equal(17m, module.Run());
        module.SetVariable("price", 2m);
        Assert.Equal(5m, module.Run());
    }

    [Fact]
    public void FleeCompileErrorIsReportedThroughError()
    {
        var context = new slScriptingContext { ScriptLanguage = slScriptingLang.Flee };
        var module = slScriptingFactory.Compile("1 +", context);
        Assert.False(string.IsNullOrEmpty(module.Error));
    }
}
