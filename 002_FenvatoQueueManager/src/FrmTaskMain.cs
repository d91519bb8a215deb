/*
 * Edits the task maintenance settings in one of two grids chosen by the ApplicationMode setting:
 * the seven-column queue grid when it equals "DEFAULT", otherwise the three-column PCC, airline
 * and days grid. Loading fills the visible grid through Utilities, and in DEFAULT mode first seeds
 * the mapping-file dropdown from the saved XML. Saving walks the same grid, checks each cell, and
 * copies values into a DataTable whose columns take the grid's column names. It then rejects
 * duplicates through Validation and writes the table back to the TaskMainFile setting plus ".xml".
 * Both grids force typed text to upper case.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Configuration;
using System.IO;
using Fenvato.QueueManager.AppCode;
using Fenvato.QueueManager.Gui;
using Fenvato.QueueManager.Properties;

namespace Fenvato.QueueManager
{
    public partial class FrmTaskMain : Form
    {
        #region Fields

        /// <summary>
        /// Backing field for Instance; it is set the first time Instance is read and reused after
        /// that.
        /// </summary>
        private static FrmTaskMain instance;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Public, so code can also create a form directly instead of going through Instance;
        /// InitializeComponent builds both grids and attaches the handlers in this class.
        /// </summary>
        public FrmTaskMain()
        {
            InitializeComponent();
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// return the single instance of the form.
        /// </summary>
        public static FrmTaskMain Instance
        {
            get
            {
                // The null-coalescing assignment creates the form only on the first read; every
                // later read returns that same object.
                return instance ?? (instance = new FrmTaskMain());
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// <para> This is the load event of the Task Maintenance Form.It opens TaskManagement file </para>
        /// <para> given as Application Setting , reads it's contents and displays it is the datagridview </para>
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmTaskMain_Load(object sender, EventArgs e)
        {
            try
            {
                // Any value other than exactly "DEFAULT", including a missing key that reads as
                // null, takes the UTK grid path below.
                if (ConfigurationManager.AppSettings["ApplicationMode"] == "DEFAULT")
                {
                    dgTaskMain.Visible = true;
                    dgTaskMainUTK.Visible = false;
                    // Size and button position are set in code, so they override the designer
                    // layout for this mode.
                    Width = 842;
                    Height = 535;
                    btnSaveSettings.Location = new System.Drawing.Point(713, 470);

                    // If the saved file does not exist, this mode shows an empty grid and no
                    // message, since the error branch below is never reached.
                    if (File.Exists(ConfigurationManager.AppSettings["TaskMainFile"] + ".xml"))
                    {
                        var xfile = System.Xml.Linq.XElement.Load(ConfigurationManager.AppSettings["TaskMainFile"] + ".xml");
                        // Each TaskMain_1 element is one row written by btnSaveSettings_Click,
                        // because that is the DataTable name WriteXml uses for row elements; an
                        // element lacking mappingFile makes Value throw and ends in the catch
                        // below.
                        var mappingFiles = from task in xfile.Descendants("TaskMain_1")
                                           select task.Element("mappingFile").Value;
                        mappingFiles = mappingFiles.Distinct();
                        foreach (string mf in mappingFiles)
                        {
                            // Items are added before rows so that each mapping value passed to
                            // Rows.Add is already a choice of the combo column; a
                            // DataGridViewComboBoxCell whose value is not among its items raises a
                            // data error.
                            mappingFile.Items.AddRange(new object[] { mf });
                        }
                        // Rows come from Utilities rather than from xfile; a null result is
                        // treated as a failed load.
                        var taskMainEntries = Utilities.LoadTaskMaintFile();
                        if (taskMainEntries != null)
                        {
                            foreach (TaskMain taskMain in taskMainEntries)
                            {
                                // Values are positional and map to FPCC through mappingFile in
                                // column order; the Browse button column gets no value because it
                                // shows its column text.
                                dgTaskMain.Rows.Add(taskMain.FromPCC, taskMain.FromQueue, taskMain.FromCategory,
                                                    taskMain.AddNote,
                                                    taskMain.Notepad,
                                                    taskMain.Mapping);
                            }
                        }
                        else
                            MessageBox.Show(Resources.Error_loading_in_Task_Maintenance_File, Resources.App_Name);
                    }
                }
                else
                {
                    // UTK mode hides the queue grid and shrinks the form around the smaller grid.
                    dgTaskMain.Visible = false;
                    dgTaskMainUTK.Visible = true;
                    Width = 415;
                    Height = 344;
                    btnSaveSettings.Location = new Point(289, 278);

                    // This path has no file-existence check of its own; a null from the loader is
                    // reported as a load failure.
                    var taskMainEntries = Utilities.LoadTaskMaintFileFCL();
                    if (taskMainEntries == null || taskMainEntries.Equals(String.Empty))
                        MessageBox.Show(Resources.Error_loading_in_Task_Maintenance_File, Resources.App_Name);
                    else
                    {
                        foreach (TaskMain taskMain in taskMainEntries)
                        {
                            // Three values in FromPCC, Airline, Days column order.
                            dgTaskMainUTK.Rows.Add(taskMain.FromPCC, taskMain.Airline, taskMain.Days);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception while reading, in either mode, shows a general read error and logs
                // the message.
                MessageBox.Show(Resources.Error_Read_Task_Maint, Resources.App_Name);
                Logger.MakeEntry(ex.Message + " frmTaskMain.cs", false);
            }
        }

        /// <summary>
        /// <para> This event is fired when the mapping cell is clicked.It opens the MappingForm</para> 
        /// <para> and displays the list of mapping files and allows the user to select one item </para>
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgTaskMain_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // Only the Browse column reacts; clicks on other cells do nothing here.
                if (e.ColumnIndex == btnMapping.Index)
                {
                    // The placeholder row at the bottom of the grid is refused, so a mapping is
                    // only chosen for a row the user has started.
                    if (!dgTaskMain.Rows[e.RowIndex].IsNewRow)
                    {
                        // ColumnIndex - 1 is the mappingFile combo cell because btnMapping is
                        // added right after it; the cell is handed to frmMappings, which Show
                        // opens modelessly so this form stays usable.
                        frmMappings mapping = new frmMappings((DataGridViewComboBoxCell)dgTaskMain.Rows[e.RowIndex].Cells[e.ColumnIndex - 1]);
                        mapping.Show();
                    }
                    else
                        MessageBox.Show("Mapping file for an empty row cannot be selected. Please fill in mandatory fields", 
                                        Resources.App_Name);
                }
            }
            catch (Exception ex)
            {
                // Errors here are only logged; the user sees no message.
                Logger.MakeEntry(ex.Message + " frmTaskMain.cs", false);
            }
        }

        /// <summary>
        /// <para> This event is fired when the save setting button is clicked.It Validates for the following
        /// and then saves all the entries in the datagridview to the TaskMain file</para>
        /// <para> Mandatory fields from PCC, From Queue Number,Mapping file,Days empty and not null </para>
        /// <para> If NoteTo Be added =Y then NotePad should not be empty. </para>
        /// <para> From Queue Number should be Numeric</para>
        /// <para> From PCC should be Alphanumeric</para>
        /// <para> TaskMain Entries must contain atleast one record </para>
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSaveSettings_Click(object sender, EventArgs e)
        {
            try
            {
                // Named TaskMain_1 so WriteXml emits TaskMain_1 row elements, the name
                // frmTaskMain_Load searches for.
                DataTable dt = new DataTable("TaskMain_1");
                DataGridView datagrid;
                // blank marks a grid with no real rows; flag stays true until the first failed
                // check, after which later checks are skipped so only one message appears.
                bool blank = false;
                bool flag = true;
                // The grid to save follows the same mode test as loading, so it is the one that
                // was filled and shown.
                if (ConfigurationManager.AppSettings["ApplicationMode"] == "DEFAULT")
                    datagrid = dgTaskMain;
                else
                    datagrid = dgTaskMainUTK;

                if (datagrid.Rows.Count == 1)
                {
                    //only the new row is present, so the grid is empty
                    blank = true;
                }
                if (!blank)
                {
                    // Every grid column, the Browse button column included, becomes a string
                    // column with the grid column's name, so the XML element names follow the grid
                    // (for example FPCC, mappingFile).
                    for (int j = 0; j < datagrid.ColumnCount; j++)
                        dt.Columns.Add(datagrid.Columns[j].Name, typeof(string));
                    foreach (DataGridViewRow row in datagrid.Rows)
                    {
                        // A DataRow is made for each grid row, the new row included; its fields
                        // start as DBNull, which ToString turns into an empty string.
                        DataRow dr1 = dt.NewRow();
                        if (!row.IsNewRow)
                            for (int k = 0; k < datagrid.Columns.Count; k++)
                            {
                                // A null or empty cell counts as missing; text of only spaces does
                                // not and goes to the non-empty branch.
                                if (row.Cells[k].Value == null || row.Cells[k].Value.ToString() == "")
                                {
                                    // Messages fire only while flag is true; once a failure has
                                    // been reported, any later empty cell, mandatory or not, falls
                                    // to the final else and is stored as an empty string.
                                    if (datagrid.Columns[k].Name == "FPCC" && flag == true)
                                    {
                                        MessageBox.Show("From PCC is mandatory field in the record", 
                                                        Resources.App_Name);
                                        row.Cells[k].Selected = true;
                                        flag = false;
                                    }
                                    else if (datagrid.Columns[k].Name == "FQueueN" && flag == true)
                                    {
                                        MessageBox.Show("From Queue Number is mandatory field in the record", 
                                                        Resources.App_Name);
                                        row.Cells[k].Selected = true;
                                        flag = false;
                                    }
                                    else if (datagrid.Columns[k].Name == "mappingFile" && flag == true)
                                    {
                                        MessageBox.Show("Mapping file is mandatory field in the record", 
                                                        Resources.App_Name);
                                        row.Cells[k].Selected = true;
                                        flag = false;
                                    }
                                    else if (datagrid.Columns[k].Name == "FromPCC" && flag == true)
                                    {
                                        MessageBox.Show("From PCC is mandatory field in the record", 
                                                        Resources.App_Name);
                                        row.Cells[k].Selected = true;
                                        flag = false;
                                    }
                                    else if (datagrid.Columns[k].Name == "Days" && flag == true)
                                    {
                                        MessageBox.Show("Days is mandatory field in the record", 
                                                        Resources.App_Name);
                                        row.Cells[k].Selected = true;
                                        flag = false;
                                    }
                                    else if (datagrid.Columns[k].Name == "Notepad" && flag == true &&
                                             dr1.ItemArray[k - 1].ToString() == "Y")
                                    {
                                        // The check reads dr1 at k - 1, the addNote value already
                                        // copied into this row earlier in the loop, so an empty
                                        // Notepad is rejected only when Add Note is Y.
                                        MessageBox.Show("Please input a valid Notepad entry.", 
                                                        Resources.App_Name);
                                        row.Cells[k].Selected = true;
                                        flag = false;
                                    }
                                    else
                                        dr1[k] = "";
                                }
                                else
                                {
                                    // Format checks differ by mode; the mode setting is read again
                                    // here rather than taken from the grid choice above.
                                    if (ConfigurationManager.AppSettings["ApplicationMode"] == "DEFAULT")
                                    {
                                        // Checks run row by row in column order, so the first
                                        // failing cell in that order is the one reported and
                                        // selected.
                                        if (datagrid.Columns[k].Name == "FPCC" && flag == true)
                                            if (Validation.IsAlphaNumeric(row.Cells[k].Value.ToString()) == false)
                                            {
                                                MessageBox.Show("From PCC " + Resources.should_contain_alphanumeric_characters, 
                                                                Resources.App_Name);
                                                row.Cells[k].Selected = true;
                                                flag = false;
                                                
                                            }
                                        if (datagrid.Columns[k].Name == "FQueueN" && flag)
                                            if (Validation.IsNumeric(row.Cells[k].Value.ToString()) == false)
                                            {
                                                MessageBox.Show("From Queue Number " + Resources.should_contain_numerals, 
                                                                Resources.App_Name);
                                                row.Cells[k].Selected = true;
                                                flag = false;
                                               
                                            }
                                        // Category is optional; only a non-empty value is passed
                                        // to Validation.ValidateCategory.
                                        if (datagrid.Columns[k].Name == "FCat" && flag == true)
                                            if (row.Cells[k].Value.ToString() != "")
                                                if (Validation.ValidateCategory(row.Cells[k].Value.ToString()) == false)
                                                {
                                                    MessageBox.Show("From Queue Category " + Resources.contains_invalid_values, 
                                                                    Resources.App_Name);
                                                    row.Cells[k].Selected = true;
                                                    flag = false;
                                                   
                                                }

                                        // Catches a Notepad of only spaces when Add Note is Y;
                                        // this reads the live addNote cell rather than dr1.
                                        if (datagrid.Columns[k].Name == "Notepad" &&
                                            row.Cells[k].Value.ToString().Trim() == "" && flag == true)
                                            if (((string)row.Cells[k - 1].Value) == "Y")
                                            {
                                                MessageBox.Show("No notepad entry is found for from pcc " + row.Cells[FPCC.Index].Value + " and from queue " + row.Cells[FQueueN.Index].Value, 
                                                                Resources.App_Name);
                                                row.Cells[k].Selected = true;
                                                flag = false;
                                            }

                                        // When Add Note is N or empty, the Notepad cell is cleared
                                        // before it is copied below. Example: a row with Add Note
                                        // N and Notepad HELLO is saved with an empty Notepad, and
                                        // the grid cell is emptied too.
                                        if (datagrid.Columns[k].Name == "Notepad")
                                        {
                                            if (dr1.ItemArray[k - 1].ToString() == "" || dr1.ItemArray[k - 1].ToString() == "N")
                                                row.Cells[k].Value = string.Empty;
                                        }

                                        // The mapping name is resolved as name plus ".xml" in the
                                        // application startup folder; for example MAP1 must exist
                                        // there as MAP1.xml.
                                        if (datagrid.Columns[k].Name == "mappingFile" && flag == true)
                                            if (!File.Exists(Path.Combine(Application.StartupPath, row.Cells[k].Value + ".xml")))
                                            {
                                                MessageBox.Show(row.Cells[k].Value + Resources.Mapping_file_not_found + 
                                                                " " + row.Cells[FPCC.Index].Value, 
                                                                Resources.App_Name);
                                                row.Cells[k].Selected = true;
                                                flag = false;
                                                
                                            }

                                    }
                                    else
                                    {
                                        // UTK mode: FromPCC must be alphanumeric, Airline
                                        // alphabetic and Days numeric, as judged by Validation.
                                        if (datagrid.Columns[k].Name == "FromPCC" && flag == true)
                                            if (Validation.IsAlphaNumeric(row.Cells[k].Value.ToString()) == false)
                                            {
                                                MessageBox.Show(datagrid.Columns[k].Name + " " + Resources.should_contain_alphanumeric_characters, 
                                                                Resources.App_Name);
                                                row.Cells[k].Selected = true;
                                                flag = false;
                                            }
                                        if (datagrid.Columns[k].Name == "Airline" && flag == true)
                                            if (Validation.IsAlphabetic(row.Cells[k].Value.ToString()) == false)
                                            {
                                                MessageBox.Show(datagrid.Columns[k].Name + " " + Resources.should_contain_alphanumeric_characters, 
                                                                Resources.App_Name);
                                                row.Cells[k].Selected = true;
                                                flag = false;
                                            }
                                        if (datagrid.Columns[k].Name == "Days" && flag == true)
                                            if (Validation.IsNumeric(row.Cells[k].Value.ToString()) == false)
                                            {
                                                MessageBox.Show(datagrid.Columns[k].Name + " " + Resources.should_contain_numerals, 
                                                                Resources.App_Name);
                                                row.Cells[k].Selected = true;
                                                flag = false;
                                            }
                                    }
                                    // The value is copied even when a check failed; a failure
                                    // blocks writing the file, not collecting the row.
                                    dr1[k] = row.Cells[k].Value;
                                }
                            }
                        // Rows whose first two fields are both empty are dropped; this always
                        // drops the new row, whose DataRow is never filled.
                        if (!string.IsNullOrEmpty(dr1[0].ToString()) || !string.IsNullOrEmpty(dr1[1].ToString()))
                        {

                            dt.Rows.Add(dr1);
                        }
                    }
                }

                // An empty grid is reported here, after the loop, and blocks saving.
                if (blank)
                {
                    MessageBox.Show("Task Maintenance file must contain atleast one record", 
                                    Resources.App_Name);
                    flag = false;
                }
                    
                // The duplicate check runs on the collected table even after an earlier failure,
                // so a second message may follow the first.
                if (Validation.IsDuplicateTaskMaint(dt) == true)
                {
                    MessageBox.Show("Repeated values in Task Maintenance file. Please correct the Task Maintenance file to continue.", 
                                    Resources.App_Name);
                    flag = false;
                }

                // The file is written only when no check failed, and the form closes only after a
                // successful write.
                if (!blank && flag)
                {                    
                    dt.WriteXml(ConfigurationManager.AppSettings["TaskMainFile"] + ".xml");
                    MessageBox.Show(Resources.Task_Maintenance_file_has_been_saved_successfully, 
                                    Resources.App_Name);
                    Close();
                }
            }
            catch (Exception ex)
            {
                // Errors during validation or writing are both logged and shown to the user.
                Logger.MakeEntry(ex.Message + " frmTaskMain.cs", false);
                MessageBox.Show(ex.Message, Resources.App_Name);
            }
        }

        /// <summary>
        /// <para> This event is fired when a new row is added to datagridview</para>
        /// <para> It sets the value "Add note" to be N by default</para>
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgTaskMain_DefaultValuesNeeded(object sender, DataGridViewRowEventArgs e)
        {
            // Defaulting to N gives the new row a valid combo value and keeps the Notepad rule
            // from applying until the user picks Y.
            e.Row.Cells["addNote"].Value = "N";
        }

        private void dgTaskMain_EditingControlShowing(object sender,
                                                     DataGridViewEditingControlShowingEventArgs e)
        {
            // Text cells edit through a TextBox-derived control, so typed input becomes upper
            // case; the combo columns edit through a ComboBox and are unaffected.
            if (e.Control is TextBox)
            {
                ((TextBox)e.Control).CharacterCasing = CharacterCasing.Upper;
            }
        }

        private void dgTaskMainUTK_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // Same upper-casing for the UTK grid, whose three columns are all text columns.
            if (e.Control is TextBox)
            {
                ((TextBox)e.Control).CharacterCasing = CharacterCasing.Upper;
            }
        }

        #endregion Methods
    }
}
