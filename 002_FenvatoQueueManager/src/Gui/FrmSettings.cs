using System;
using System.Configuration;
using System.Windows.Forms;
using Fenvato.QueueManager.AppCode;
using Fenvato.QueueManager.Properties;

namespace Fenvato.QueueManager.Gui
{
    /// <summary>
    /// Shows the application settings of the configuration file and saves the edited values.
    /// </summary>
    public partial class FrmSettings : Form
    {
        #region Constructors

        public FrmSettings()
        {
            InitializeComponent();
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Loads every appSettings key and value of the configuration file into the grid.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FrmSettings_Load(object sender, EventArgs e)
        {
            try
            {
                Configuration configFile = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                foreach (string key in configFile.AppSettings.Settings.AllKeys)
                {
                    dgSettings.Rows.Add(key, configFile.AppSettings.Settings[key].Value);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.App_Name);
                Logger.MakeEntry(ex.Message + " FrmSettings.cs", false);
            }
        }

        /// <summary>
        /// Writes the values of the grid back into the configuration file.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                Configuration configFile = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                foreach (DataGridViewRow row in dgSettings.Rows)
                {
                    if (row.IsNewRow)
                        continue;
                    string value = row.Cells[1].Value == null ? string.Empty : row.Cells[1].Value.ToString();
                    configFile.AppSettings.Settings[row.Cells[0].Value.ToString()].Value = value.Trim();
                }
                configFile.Save(ConfigurationSaveMode.Modified);
                ConfigurationManager.RefreshSection("appSettings");
                MessageBox.Show("Settings have been saved successfully. They apply from the next start of the Queue Manager.", Resources.App_Name);
                Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.App_Name);
                Logger.MakeEntry(ex.Message + " FrmSettings.cs", false);
            }
        }

        #endregion Methods
    }
}
