// STAND-IN for the vendor's online error-report service. There is no vendor server here: the
// report is written to the trace log with the files it names, and nothing is sent.
using System;
using System.Diagnostics;

namespace branolix.Common.OnlineFeedback
{
    public static class OnlineFeedbackForm
    {
        public static void SendErrorDialog(string product, Version version, int id, string language, string subject, string description, string[] files)
        {
            Trace.TraceError("{0} {1}: {2}{3}{4}{3}Files: {5}", product, version, subject, Environment.NewLine, description, string.Join(", ", files ?? new string[0]));
        }
    }
}
