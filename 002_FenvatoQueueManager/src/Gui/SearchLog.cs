/*
 * Searches the activity log for a PNR, a PCC or any text. The search button reads the whole log
 * file, which sits in the program's startup folder, and adds each line containing the entered text
 * to the results list. The file name comes from the AppLogFile app setting.
 */
using System;
using System.Configuration;
using System.IO;
using System.Windows.Forms;
using Fenvato.QueueManager.AppCode;
using Fenvato.QueueManager.Properties;

namespace Fenvato.QueueManager.Gui
{
    /// <summary>
    /// Searches the PNR activity log for a PNR, a PCC or any text.
    /// </summary>
    public partial class SearchLog : Form
    {
        #region Constructors

        public SearchLog()
        {
            InitializeComponent();
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Lists every line of the activity log that holds the search text, ignoring case.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            try
            {
                // Clearing first means an empty search or a missing log leaves an empty list
                // instead of the previous results.
                lstResults.Items.Clear();
                string searchText = txtSearch.Text.Trim();
                if (searchText == string.Empty)
                {
                    MessageBox.Show("Please enter a PNR, PCC or text to search for.", Resources.App_Name);
                    return;
                }
                // The setting holds the name without extension; a setting of Activity gives
                // Activity.txt in the startup folder.
                string logFile = Path.Combine(Application.StartupPath, ConfigurationManager.AppSettings["AppLogFile"] + ".txt");
                if (!File.Exists(logFile))
                {
                    MessageBox.Show("The activity log has not been written yet.", Resources.App_Name);
                    return;
                }
                foreach (string line in File.ReadAllLines(logFile))
                {
                    // The text box already uppercases typed input, but log lines may have any
                    // case, so the match ignores case; an IndexOf of 0 (text at line start) also
                    // counts.
                    if (line.IndexOf(searchText, StringComparison.OrdinalIgnoreCase) > -1)
                        lstResults.Items.Add(line);
                }
            }
            catch (Exception ex)
            {
                // Read failures, such as a locked log file, are logged with this file's name and
                // then shown.
                Logger.MakeEntry(ex.Message + " SearchLog.cs", false);
                MessageBox.Show(ex.Message, Resources.App_Name);
            }
        }

        #endregion Methods
    }
}
