// Stand-in for the maker's error-report library (garlevan.ErrRep). Its report server can't be
// had, so a report is sent nowhere: it is shown to the user and written to standard error.
using System;
using System.Threading;
using System.Windows.Forms;

namespace garlevan.ErrRep
{
    public class ErrorReporter
    {
        /// <summary>
        /// Keeps the report box above a full-screen, top-most window.
        /// </summary>
        public bool ShowOnTop;

        /// <summary>
        /// The report address and application id name the report server, which is not rebuilt.
        /// </summary>
        public ErrorReporter(string parReportUrl, string parAppId)
        {
        }

        public void Report(string parReport)
        {
            Console.Error.WriteLine(parReport);
            using (Form owner = new Form())
            {
                owner.TopMost = ShowOnTop;
                MessageBox.Show(owner, parReport, "Error report", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        public void ThreadExceptionHandler(object sender, ThreadExceptionEventArgs e)
        {
            Report(e.Exception.ToString());
        }
    }
}
