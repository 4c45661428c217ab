/*
 * Checks that slLineInterpreterCompiler turns code into a type on slLineInterpreterContextBase
 * that reads InArgs and writes OutArgs, returns the same type when the same code is compiled
 * again, and reports syntax errors by the line of the user's code.
 */
using System;
using System.IO;
using DalreTix.Base.Scripting.LineInterpreter;
using Xunit;

public class LineInterpreterTests
{
    [Fact]
    public void CodeCompilesIntoAClassOnTheContextBaseFromTheTemplates()
    {
        var li = new slLineInterpreterBase { TempFolder = Path.GetTempPath() };
        var code = new slLineInterpreterCode { Language = "C#" };
        Assert.Contains("Sub Run", new slLineInterpreterCode().Code);
        // The statement is placed just before the template's "// Read" marker, so it runs inside
        // Run: x = 41 gives y = 42.
        code.Code = code.GetTemplate().Replace("// Read", "OutArgs[\"y\"] = (int)InArgs[\"x\"] + 1; // Read");

        Type type = slLineInterpreterCompiler.Instance.Compile(li, code);
        var instance = (slLineInterpreterContextBase)Activator.CreateInstance(type);
        instance.InArgs["x"] = 41;
        type.GetMethod("Run").Invoke(instance, null);

        Assert.Equal(42, instance.OutArgs["y"]);
        Assert.Same(type, slLineInterpreterCompiler.Instance.Compile(li, code));
    }

    [Fact]
    public void CompileErrorsGiveTheLineOfTheUsersCode()
    {
        var li = new slLineInterpreterBase { TempFolder = Path.GetTempPath() };
        var code = new slLineInterpreterCode { Language = "C#", Code = "public void Run()\r\n{\r\n  int x = ;\r\n}" };
        var error = Assert.Throws<Exception>(() => slLineInterpreterCompiler.Instance.Compile(li, code));
        // The broken statement "int x = ;" is on the third line of Code, so the message must begin
        // with that line number.
        Assert.StartsWith("Line 3,", error.Message);
    }
}
