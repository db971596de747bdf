/*
 * Runs Host.Main with console output captured. The tests check that every trace line reaches the
 * console, that Report.txt gets only the test output and the errors, and that the MSTest class
 * code appears only for MSTest provider names.
 */
using System;
using System.IO;
using Xunit;

public class PluginTests
{
    static string Run(params string[] args)
    {
        var output = new StringWriter();
        Console.SetOut(output);
        Host.Main(args);
        return output.ToString();
    }

    [Fact]
    public void TraceGoesToConsoleAndErrorsToReport()
    {
        // ReportListener appends rather than overwrites, so deleting the file first leaves only
        // this run's lines to compare.
        File.Delete("Report.txt");
        Assert.EndsWith("\nGiven a\n-> done: A()\n-> error: b\n", Run("nunit", "Login", "Given a", "-> done: A()", "-> error: b"));
        Assert.Equal(new[] { "Custom : Given a", "Custom : error: b" }, File.ReadAllLines("Report.txt"));
    }

    [Theory]
    [InlineData("MsTest", true)]
    [InlineData("mstest.2010", true)]
    [InlineData("nunit", false)]
    public void GeneratesTestContextForMsTestOnly(string provider, bool generated)
    {
        var output = Run(provider, "Login");
        Assert.Equal(generated, output.Contains("TestClassAttribute"));
        Assert.Equal(generated, output.Contains("FeatureContext.Current[\"TestContext\"] = value;"));
    }
}
