/*
 * Sends SpecFlow trace messages to the console and a report. Initialize hooks global dependency
 * customization, where LogTracerListener is registered as SpecFlow's ITraceListener. Each write
 * prints first, then fetches a report listener from ReportFactory before forwarding.
 */
using System;
using TechTalk.SpecFlow.Plugins;
using TechTalk.SpecFlow.Tracing;
using UITest.Report;

namespace LogTracerListener.SpecflowPlugin
{
    public class LogTracerListenerPlugin : IRuntimePlugin
    {
        public void Initialize(RuntimePluginEvents runtimePluginEvents, RuntimePluginParameters runtimePluginParameters)
        {
            runtimePluginEvents.CustomizeGlobalDependencies += RuntimePluginEventsOnCustomizeGlobalDependencies;
        }

        void RuntimePluginEventsOnCustomizeGlobalDependencies
            (object sender, CustomizeGlobalDependenciesEventArgs customizeGlobalDependenciesEventArgs)
        {
            customizeGlobalDependenciesEventArgs.ObjectContainer
                .RegisterTypeAs<LogTracerListener, ITraceListener>();
        }
    }

    public class LogTracerListener : ITraceListener
    {
        public ReportListener Report;

        public void WriteTestOutput(string message)
        {
            Console.WriteLine(message);
            // Report is reassigned on every call, so the field holds the listener ReportFactory
            // returned most recently.
            Report = ReportFactory.GetReportListener();
            Report.WriteTestOutput("Custom : " + message);
        }

        public void WriteToolOutput(string message)
        {
            Console.WriteLine("-> " + message);
            Report = ReportFactory.GetReportListener();
            // The check is case-sensitive: "error: step not bound" reaches the report, "Error: x"
            // only the console.
            if (message.Contains("error:"))
            {
                Report.WriteTestOutput("Custom : " + message);
            }
        }
    }
}
