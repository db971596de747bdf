/*
 * Appends each message as its own line to Report.txt in the working directory, through one
 * instance that the factory shares.
 */
using System.IO;

namespace UITest.Report
{
    public static class ReportFactory
    {
        static readonly ReportListener ReportListener = new ReportListener();

        public static ReportListener GetReportListener() => ReportListener;
    }

    public class ReportListener
    {
        public void WriteTestOutput(string message) => File.AppendAllLines("Report.txt", new[] { message });
    }
}
