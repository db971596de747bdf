/*
 * Hooks into SpecFlow's code generation so that feature test classes generated for MSTest expose
 * the test context. When the plugin is initialized it subscribes to dependency customization. If
 * the configured unit test provider is MSTest, it swaps in a generator provider that adds a
 * private field and a public TestContext property to each generated test class. The property's
 * setter also copies the context into the current feature context.
 */
using System;
using System.CodeDom;
using TechTalk.SpecFlow.Generator.Plugins;
using TechTalk.SpecFlow.Generator.UnitTestProvider;
using TechTalk.SpecFlow.Utils;

namespace MsTestContext.Generator.SpecflowPlugin
{
    // ReSharper disable once UnusedMember.Global
    public class MsTestContextPlugin : IGeneratorPlugin
    {
        /// <summary>
        /// The provider name comparison ignores case, so "MSTest" also matches; for any other
        /// provider nothing is registered and SpecFlow's default provider stays in use.
        /// </summary>
        public virtual void GeneratorPluginEventsOnCustomizeDependencies(object sender, CustomizeDependenciesEventArgs customizeDependenciesEventArgs)
        {
            var unitTestProviderName = customizeDependenciesEventArgs.SpecFlowProjectConfiguration.GeneratorConfiguration.GeneratorUnitTestProvider;
            if (unitTestProviderName.Equals("mstest", StringComparison.InvariantCultureIgnoreCase)
                || unitTestProviderName.Equals("mstest.2010", StringComparison.InvariantCultureIgnoreCase))
            {
                // Mapping the interface to the subclass makes the generator use it when generating
                // the test classes.
                customizeDependenciesEventArgs.ObjectContainer.RegisterTypeAs<MsTestContextGeneratorProvider, IUnitTestGeneratorProvider>();
            }
        }

        public void Initialize(GeneratorPluginEvents generatorPluginEvents, GeneratorPluginParameters generatorPluginParameters)
        {
            // Without this subscription the handler never runs and the default MSTest provider is
            // used.
            generatorPluginEvents.CustomizeDependencies += GeneratorPluginEventsOnCustomizeDependencies;
        }
    }

    public class MsTestContextGeneratorProvider : MsTest2010GeneratorProvider
    {
        public MsTestContextGeneratorProvider(CodeDomHelper codeDomHelper): base(codeDomHelper)
        {}
        public override void SetTestClass(TechTalk.SpecFlow.Generator.TestClassGenerationContext generationContext, string featureTitle, string featureDescription)
        {
            // The base class emits the usual MSTest class setup first; the extra members are then
            // appended to the same class.
            base.SetTestClass(generationContext, featureTitle, featureDescription);
            // The type is given as a fully qualified name, so the generated file needs no extra
            // using directive.
            var testContextField = new CodeMemberField
            {
                Attributes = MemberAttributes.Private | MemberAttributes.Final,
                Name = "myTestContext",
                Type = new CodeTypeReference("Microsoft.VisualStudio.TestTools.UnitTesting.TestContext")
            };
            generationContext.TestClass.Members.Add(testContextField);

            var testContextProperty = new CodeMemberProperty
            {
                Name = "TestContext",
                Type = new CodeTypeReference("Microsoft.VisualStudio.TestTools.UnitTesting.TestContext"),
                Attributes = MemberAttributes.Public
            };
            testContextProperty.GetStatements.Add(new CodeMethodReturnStatement(new CodeVariableReferenceExpression("myTestContext")));
            testContextProperty.SetStatements.Add(new CodeAssignStatement(new CodeVariableReferenceExpression("myTestContext"), new CodePropertySetValueReferenceExpression()));
            // The variable reference text is emitted verbatim as the assignment target, so the
            // generated setter also stores the context under the key "TestContext" in the current
            // feature context, where step code can read it.
            testContextProperty.SetStatements.Add(new CodeAssignStatement(new CodeVariableReferenceExpression("FeatureContext.Current[\"TestContext\"]"), new CodePropertySetValueReferenceExpression()));
            generationContext.TestClass.Members.Add(testContextProperty);
        }
    }
}
