using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace WiFiPerfEndpoint
{
    public partial class LogForm : Form
    {
        public LogForm(MainForm mainForm)
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows every entry's HTML, in the list's order, as one document. MainForm calls this from
        /// the server's output thread and from a timer too, so it moves itself onto the form's own
        /// thread first.
        /// </summary>
        public void loadServerLog(List<ServerLogDetail> logDetails)
        {
            if (this.InvokeRequired)
            {
                this.Invoke((MethodInvoker)(() => loadServerLog(logDetails)));
                return;
            }
            webBrowser.DocumentText = "<html><body>" + string.Concat(logDetails.Select(detail => detail.getFinalHtml())) + "</body></html>";
        }
    }
}
