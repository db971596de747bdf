// Stand-in for SpecFlow 2's plug-in types, which no registry here serves.
using System;
using System.CodeDom;
using BoDi;
using TechTalk.SpecFlow.Generator;
using TechTalk.SpecFlow.Utils;

namespace TechTalk.SpecFlow.Plugins
{
    public interface IRuntimePlugin
    {
        void Initialize(RuntimePluginEvents runtimePluginEvents, RuntimePluginParameters runtimePluginParameters);
    }

    public class RuntimePluginParameters
    {}

    public class RuntimePluginEvents
    {
        public event EventHandler<CustomizeGlobalDependenciesEventArgs> CustomizeGlobalDependencies;

        public void RaiseCustomizeGlobalDependencies(ObjectContainer objectContainer) =>
            CustomizeGlobalDependencies?.Invoke(this, new CustomizeGlobalDependenciesEventArgs { ObjectContainer = objectContainer });
    }

    public class CustomizeGlobalDependenciesEventArgs
    {
        public ObjectContainer ObjectContainer { get; set; }
    }
}

namespace TechTalk.SpecFlow.Tracing
{
    public interface ITraceListener
    {
        void WriteTestOutput(string message);
        void WriteToolOutput(string message);
    }
}

namespace TechTalk.SpecFlow.Generator.Plugins
{
    public interface IGeneratorPlugin
    {
        void Initialize(GeneratorPluginEvents generatorPluginEvents, GeneratorPluginParameters generatorPluginParameters);
    }

    public class GeneratorPluginParameters
    {}

    public class GeneratorPluginEvents
    {
        public event EventHandler<CustomizeDependenciesEventArgs> CustomizeDependencies;

        public void RaiseCustomizeDependencies(ObjectContainer objectContainer, SpecFlowProjectConfiguration specFlowProjectConfiguration) =>
            CustomizeDependencies?.Invoke(this, new CustomizeDependenciesEventArgs { ObjectContainer = objectContainer, SpecFlowProjectConfiguration = specFlowProjectConfiguration });
    }

    public class CustomizeDependenciesEventArgs
    {
        public ObjectContainer ObjectContainer { get; set; }
        public SpecFlowProjectConfiguration SpecFlowProjectConfiguration { get; set; }
    }
}

namespace TechTalk.SpecFlow.Generator
{
    public class SpecFlowProjectConfiguration
    {
        public GeneratorConfiguration GeneratorConfiguration { get; } = new GeneratorConfiguration();
    }

    public class GeneratorConfiguration
    {
        public string GeneratorUnitTestProvider { get; set; }
    }

    public class TestClassGenerationContext
    {
        public CodeTypeDeclaration TestClass { get; set; }
    }
}

namespace TechTalk.SpecFlow.Generator.UnitTestProvider
{
    public interface IUnitTestGeneratorProvider
    {
        void SetTestClass(TestClassGenerationContext generationContext, string featureTitle, string featureDescription);
    }

    public class MsTest2010GeneratorProvider : IUnitTestGeneratorProvider
    {
        /// <summary>
        /// The helper is dropped here, while SpecFlow's provider keeps it in its CodeDomHelper
        /// property for generating code.
        /// </summary>
        public MsTest2010GeneratorProvider(CodeDomHelper codeDomHelper)
        {}

        public virtual void SetTestClass(TestClassGenerationContext generationContext, string featureTitle, string featureDescription) =>
            generationContext.TestClass.CustomAttributes.Add(new CodeAttributeDeclaration("Microsoft.VisualStudio.TestTools.UnitTesting.TestClassAttribute"));
    }
}

namespace TechTalk.SpecFlow.Utils
{
    /// <summary>
    /// Empty in this stub, while SpecFlow's helper takes the target language in its constructor and
    /// builds CodeDOM attributes and statements.
    /// </summary>
    public class CodeDomHelper
    {}
}
