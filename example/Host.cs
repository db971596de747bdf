// The start: plays SpecFlow's part, as generator, then as runtime.
using System;
using System.CodeDom;
using BoDi;
using LogTracerListener.SpecflowPlugin;
using Microsoft.CSharp;
using MsTestContext.Generator.SpecflowPlugin;
using TechTalk.SpecFlow.Generator;
using TechTalk.SpecFlow.Generator.Plugins;
using TechTalk.SpecFlow.Generator.UnitTestProvider;
using TechTalk.SpecFlow.Plugins;
using TechTalk.SpecFlow.Tracing;

public static class Host
{
    /// <summary>
    /// Needs at least two arguments: the unit test provider name, then the feature title. Every
    /// later argument is one trace line, sent as tool output without its "-&gt; " prefix when it
    /// starts with one, and as test output otherwise.
    /// </summary>
    public static void Main(string[] args)
    {
        var generatorPluginEvents = new GeneratorPluginEvents();
        // The plugin is initialized before the raise below because event handlers attached after
        // an event is raised are not called for it.
        new MsTestContextPlugin().Initialize(generatorPluginEvents, new GeneratorPluginParameters());
        var configuration = new SpecFlowProjectConfiguration();
        configuration.GeneratorConfiguration.GeneratorUnitTestProvider = args[0];
        var generatorContainer = new ObjectContainer();
        generatorPluginEvents.RaiseCustomizeDependencies(generatorContainer, configuration);
        if (generatorContainer.IsRegistered<IUnitTestGeneratorProvider>())
        {
            // Spaces are removed for the class name, so a title of "User Login" gives
            // UserLoginFeature. The filled class is then printed as C# to the console.
            var context = new TestClassGenerationContext { TestClass = new CodeTypeDeclaration(args[1].Replace(" ", "") + "Feature") };
            generatorContainer.Resolve<IUnitTestGeneratorProvider>().SetTestClass(context, args[1], "");
            new CSharpCodeProvider().GenerateCodeFromType(context.TestClass, Console.Out, null);
        }
        else
            Console.WriteLine(args[0] + ": no test class generator was registered");

        var runtimePluginEvents = new RuntimePluginEvents();
        new LogTracerListenerPlugin().Initialize(runtimePluginEvents, new RuntimePluginParameters());
        var runtimeContainer = new ObjectContainer();
        // Handlers attached by the plugin receive this container to register global services into,
        // before ITraceListener is resolved from it below.
        runtimePluginEvents.RaiseCustomizeGlobalDependencies(runtimeContainer);
        var traceListener = runtimeContainer.Resolve<ITraceListener>();
        for (var i = 2; i < args.Length; i++)
            if (args[i].StartsWith("-> "))
                traceListener.WriteToolOutput(args[i].Substring(3));
            else
                traceListener.WriteTestOutput(args[i]);
    }
}
