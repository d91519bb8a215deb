/*
 * Runs a mapping editor form that opens as a small strip of mode buttons and grows into a grid of
 * queue distribution rules once a mode is picked. Create New clears the grid. Use Existing and
 * Import Records pick an XML file through selectFile and fill the grid through ImportMapping. A
 * task row whose combo cell already holds a file name loads that file at startup and locks the
 * name. ResetScreen runs before each load to clear old rows and enlarge the form. Saving validates
 * every row, copies the grid into a DataTable, writes it to the startup folder and hands the file
 * name back to the caller's combo cell.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using Fenvato.QueueManager.AppCode;

namespace Fenvato.QueueManager
{
    /// <summary>
    /// Form to create new Mapping file.
    /// </summary>
    public partial class frmMappings : Form
    {
        #region Form Events

        /// <summary>
        /// Page load
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Arguments</param>
        private void frmMappings_Load(object sender, EventArgs e)
        {
            // Any exception is logged and swallowed, so the form stays in whatever state it had
            // reached.
            try
            {
                // This collapsed size shows only the Select Mapping buttons; ResetScreen later
                // enlarges the form to show the grid.
                this.Width = 303;
                this.Height = 89;

                // A null cell means the task has no mapping yet, so the user chooses a mode from
                // the buttons instead.
                if (mappingFileCell.Value != null)
                {
                    // The cell holds the name without extension. It is checked as a relative path,
                    // which resolves against the current working directory.
                    if (!File.Exists(mappingFileCell.Value + ".xml"))
                    {
                        MessageBox.Show(mappingFileCell.Value + ".xml File not exists! Please create new task main file.", "Mapping Error");
                    }
                    else
                    {
                        // ResetScreen runs first because it clears txtMapping and enables it; the
                        // name is written and locked only after the rows are imported.
                        ResetScreen();
                        ImportMapping(mappingFileCell.Value + ".xml");
                        txtMapping.Text = mappingFileCell.Value.ToString();
                        // Locking the name box and the selection group limits the user to editing
                        // this one file. It also makes btnSaveStng_Click skip its name-clash check
                        // and overwrite the file.
                        txtMapping.Enabled = false;
                        groupBox2.Enabled = false;
                    }
                }

            }
            catch (Exception ex)
            {
                Logger.MakeEntry(ex.Message, false);
            }
        }

        /// <summary>
        /// <b>Create new Maping file.</b>
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Arguments</param>
        private void btnNew_Click(object sender, EventArgs e)
        {
            try
            {
                // Leaves an empty grid and an editable name box, ready for a new file.
                ResetScreen();

                // Processes pending window messages so the resized form repaints before the
                // handler returns.
                Application.DoEvents();
            }
            catch (Exception ex)
            {
                Logger.MakeEntry(ex.Message, false);
            }
        }

        /// <summary>
        /// Loads an existing mapping file for editing.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Arguments.</param>
        private void btnExisting_Click(object sender, EventArgs e)
        {
            try
            {
                ResetScreen();

                string strFile = selectFile();
                // selectFile returns the text ERROR on cancel or failure, and any path containing
                // ERROR is treated as no selection.
                if (strFile.IndexOf("ERROR") == -1)
                {
                    ImportMapping(strFile);

                    Application.DoEvents();

                    // The name without folder or extension becomes the save name. With the box
                    // disabled, saving writes to the startup folder under this name, whatever
                    // folder the file came from.
                    txtMapping.Text = Path.GetFileNameWithoutExtension(strFile).Trim();
                    txtMapping.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                Logger.MakeEntry(ex.Message, false);
            }
        }
        
        /// <summary>
        /// Select file.
        /// </summary>
        /// <returns>File name.</returns>
        private string selectFile()
        {
            try
            {
                // A new dialog is built on each call. It opens in the executable's folder, where
                // saves are written, and shows only .xml files.
                OpenFileDialog oFile = new OpenFileDialog();
                string strPath = Path.GetDirectoryName(Application.ExecutablePath);

                oFile.Title = "Select Mapping File";
                oFile.InitialDirectory = strPath;
                oFile.Filter = "Mapping Files (*.xml)|*.xml";
                oFile.FilterIndex = 1;
                oFile.RestoreDirectory = true;

                if (oFile.ShowDialog() == DialogResult.OK)
                {
                    return oFile.FileName;
                }
            }
            catch (Exception ex)
            {
                Logger.MakeEntry(ex.Message, false);
            }
            // Reached on cancel or after an exception, so the caller receives ERROR either way.
            MessageBox.Show("Please select a Mapping File", Properties.Resources.App_Name);
            return "ERROR";
        }

        /// <summary>
        /// To import Mapping record to Mapping datagrid.
        /// </summary>
        /// <param name="sFile">Mapping Data XML file.</param>
        private void ImportMapping(string sFile)
        {
            try
            {
                // DTDs are skipped and no external resources are resolved while the file is read.
                XmlReaderSettings settings = new XmlReaderSettings();
                settings.DtdProcessing = DtdProcessing.Ignore;
                settings.XmlResolver = null;
                XElement root;
                using (XmlReader reader = XmlReader.Create(sFile, settings))
                {
                    root = XElement.Load(reader);
                }
                // A null result shows a message; an empty sequence adds no rows and shows nothing.
                IEnumerable<Mapping> records = Utilities.LoadMappingFile(root);
                if (records == null)
                    MessageBox.Show("No matching records found in the file " + sFile);
                else
                {
                    foreach (Mapping mr in records)
                    {
                        // Values go in the grid's column order. The last value is blanked unless
                        // ValidateDestByField accepts it, so the combo column is never handed a
                        // value outside its items.
                        dgMapping.Rows.Add(new object[] { 
                                    mr.PrefixAgentSine
                                    , mr.AgentSine
                                    , mr.AgentName
                                    , mr.DIAC
                                    , mr.CI
                                    , mr.DIX
                                    , mr.QueueNo
                                    , mr.Category
                                    , mr.DestPCC
                                    , Validation.ValidateDestByField(mr.DistributedBy) ? mr.DistributedBy : string.Empty });
                    }                
                }
            }
            catch (Exception ex)
            {
                Logger.MakeEntry(ex.Message, false);
            }
        }

        /// <summary>
        /// Import Mapping record to Mapping datagrid.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Arguments.</param>
        private void btnImport_Click(object sender, EventArgs e)
        {
            try
            {
                // Import fills the grid but leaves the name editable, so saving creates a new file
                // under a name the user types.
                ResetScreen();

                string strFile = selectFile();
                if (strFile.IndexOf("ERROR") == -1)
                {
                    ImportMapping(strFile);

                    Application.DoEvents();
                }
            }
            catch (Exception ex)
            {
                Logger.MakeEntry(ex.Message, false);
            }
        }

        /// <summary>
        /// Resets the forms: an empty grid and a new file name.
        /// </summary>
        private void ResetScreen()
        {
            // Clearing rows here keeps a second import from appending to rows already in the grid.
            dgMapping.Rows.Clear();
            txtMapping.Text = string.Empty;
            txtMapping.Enabled = true;
            groupBox1.Visible = true;
            // Expanded size that fits groupBox1 with the grid and Save Settings button.
            this.Width = 943;
            this.Height = 522;
        }

        /// <summary>
        /// Save the settings
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Arguments.</param>
        private void btnSaveStng_Click(object sender, EventArgs e)
        {
            try
            {
                bool bFailed = false;
                // An enabled name box means a new file, so an existing file of that name in the
                // startup folder blocks the save. For example, typing DEFAULT when DEFAULT.xml
                // exists stops with a message.
                if (txtMapping.Enabled)
                {
                    if (File.Exists(Path.Combine(Application.StartupPath, txtMapping.Text.Trim() + ".xml")))
                    {
                        MessageBox.Show("File name is already present", Properties.Resources.App_Name);
                        bFailed = true;
                    }
                }
                if (!bFailed)
                {
                    System.Data.DataTable dt = new System.Data.DataTable("Mapping_1");
                    // The grid's blank entry row counts in Rows.Count, so a count of one means no
                    // data rows. The row loop stops one short for the same reason.
                    bool bEmptyMapping = dgMapping.Rows.Count == 1;
                    // Every check tests bValidates, so only the first problem is reported and its
                    // cell selected. The loop still runs to the end, but the write is skipped.
                    bool bValidates = true;

                    if (!bEmptyMapping)
                    {
                        //columns in the table are the same as columns in datagrid.
                        for (int i = 0; i < dgMapping.ColumnCount; i++)
                            dt.Columns.Add(dgMapping.Columns[i].Name, typeof(string));

                        // DataTable column i matches grid column i, so row[i] copies each cell by
                        // position.
                        int iColumns = dgMapping.Columns.Count;
                        for (int iRows = 0; iRows < dgMapping.Rows.Count - 1; iRows++)
                        {
                            DataRow row = dt.NewRow();
                            for (int i = 0; i < iColumns; i++)
                            {
                                if (dgMapping.Rows[iRows].Cells[i].Value == null)
                                {
                                    // A null Queue number, Destination PCC or Distributed By
                                    // blocks the save, and continue leaves that DataRow cell
                                    // unset. Other null cells are stored as empty strings.
                                    if (dgMapping.Columns[i].Name == "QueueNo" && bValidates)
                                    {
                                        MessageBox.Show("Queue Number is mandatory field in the record", Properties.Resources.App_Name);
                                        dgMapping.Rows[iRows].Cells[i].Selected = true;
                                        bValidates = false;
                                        continue;
                                    }

                                    if (dgMapping.Columns[i].Name == "DestPCC" && bValidates)
                                    {
                                        MessageBox.Show("Destination PCC is mandatory field in the record", Properties.Resources.App_Name);
                                        dgMapping.Rows[iRows].Cells[i].Selected = true;
                                        bValidates = false;
                                        continue;
                                    }
                                    if (dgMapping.Columns[i].Name == "DestributedBy" && bValidates)
                                    {
                                        MessageBox.Show("Distributed By is mandatory field in the record", Properties.Resources.App_Name);
                                        dgMapping.Rows[iRows].Cells[i].Selected = true;
                                        bValidates = false;
                                        continue;
                                    }
                                    row[i] = "";
                                }
                                else
                                {
                                    // A non-null Distributed By can still be empty text, for
                                    // example after ImportMapping blanked an unaccepted value.
                                    if (dgMapping.Columns[i].Name == "DestributedBy" && dgMapping.Rows[iRows].Cells[i].Value.ToString() == "" && bValidates)
                                    {
                                        MessageBox.Show("Distributed By is mandatory field in the record", Properties.Resources.App_Name);
                                        bValidates = false;
                                    }
                                    // Each Distributed By choice needs its matching column filled:
                                    // SINE needs Agent Sine, NAME needs Agent Name, DI.AC needs
                                    // DI.AC, CI needs CI and DI.X needs DI.X. For example, NAME
                                    // with an empty Agent Name shows "NAME is a required field"
                                    // and selects the Agent Name cell.
                                    if (dgMapping.Columns[i].Name == "DestributedBy" && bValidates)
                                        if (dgMapping.Rows[iRows].Cells[i].Value.ToString() == "SINE" && (dgMapping.Rows[iRows].Cells[AgentSine.Index].Value == null || dgMapping.Rows[iRows].Cells[AgentSine.Index].Value.ToString() == ""))
                                        {
                                            MessageBox.Show("SINE is a required field", Properties.Resources.App_Name);
                                            dgMapping.Rows[iRows].Cells[AgentSine.Index].Selected = true;
                                            bValidates = false;
                                        }
                                    if (dgMapping.Columns[i].Name == "DestributedBy" && bValidates)
                                        if (dgMapping.Rows[iRows].Cells[i].Value.ToString() == "NAME" && (dgMapping.Rows[iRows].Cells[AgentName.Index].Value == null || dgMapping.Rows[iRows].Cells[AgentName.Index].Value.ToString() == ""))
                                        {
                                            MessageBox.Show("NAME is a required field", Properties.Resources.App_Name);
                                            dgMapping.Rows[iRows].Cells[AgentName.Index].Selected = true;
                                            bValidates = false;
                                        }

                                    if (dgMapping.Columns[i].Name == "DestributedBy" && bValidates)
                                        if (dgMapping.Rows[iRows].Cells[i].Value.ToString() == "DI.AC" && (dgMapping.Rows[iRows].Cells[DIAC.Index].Value == null || dgMapping.Rows[iRows].Cells[DIAC.Index].Value.ToString() == ""))
                                        {
                                            MessageBox.Show("DIAC is a required field", Properties.Resources.App_Name);
                                            dgMapping.Rows[iRows].Cells[DIAC.Index].Selected = true;
                                            bValidates = false;
                                        }

                                    if (dgMapping.Columns[i].Name == "DestributedBy" && bValidates)
                                        if (dgMapping.Rows[iRows].Cells[i].Value.ToString() == "CI" && (dgMapping.Rows[iRows].Cells[CI.Index].Value == null || dgMapping.Rows[iRows].Cells[CI.Index].Value.ToString() == ""))
                                        {
                                            MessageBox.Show("CI is a required field", Properties.Resources.App_Name);
                                            dgMapping.Rows[iRows].Cells[CI.Index].Selected = true;
                                            bValidates = false;
                                        }
                                    
                                    if (dgMapping.Columns[i].Name == "DestributedBy" && bValidates)
                                        if (dgMapping.Rows[iRows].Cells[i].Value.ToString() == "DI.X" && (dgMapping.Rows[iRows].Cells[DIX.Index].Value == null || dgMapping.Rows[iRows].Cells[DIX.Index].Value.ToString() == ""))
                                        {
                                            MessageBox.Show("DIX is a required field", Properties.Resources.App_Name);
                                            dgMapping.Rows[iRows].Cells[DIX.Index].Selected = true;
                                            bValidates = false;
                                        }
                                    
                                    // Prefix Agent Sine accepts only empty text or 0. For example,
                                    // 0 passes and 5 fails.
                                    if (dgMapping.Columns[i].Name == "PrefixAgentSine" && bValidates)
                                        if (dgMapping.Rows[iRows].Cells[i].Value.ToString() != "" && dgMapping.Rows[iRows].Cells[i].Value.ToString() != "0")
                                        {
                                            MessageBox.Show("Invalid values for Prefix agent sine entered. Please rectify the Prefix Agent Sine entry to continue.", Properties.Resources.App_Name);
                                            dgMapping.Rows[iRows].Cells[i].Selected = true;
                                            bValidates = false;
                                        }
                                    // A non-empty Queue number must pass IsNumeric. The column
                                    // caps entry at two characters.
                                    if (dgMapping.Columns[i].Name == "QueueNo" && bValidates)
                                        if (dgMapping.Rows[iRows].Cells[i].Value.ToString() != "" && !Validation.IsNumeric(dgMapping.Rows[iRows].Cells[i].Value.ToString()))
                                        {
                                            MessageBox.Show("Queue Number " + Properties.Resources.should_contain_numerals, Properties.Resources.App_Name);
                                            dgMapping.Rows[iRows].Cells[i].Selected = true;
                                            bValidates = false;
                                        }

                                // A non-empty Category must pass ValidateCategory. The column caps
                                // entry at three characters.
                                if (dgMapping.Columns[i].Name == "Category" && bValidates)
                                    if (dgMapping.Rows[iRows].Cells[i].Value.ToString() != "" && !Validation.ValidateCategory(dgMapping.Rows[iRows].Cells[i].Value.ToString()))
                                    {
                                        MessageBox.Show("Category " + Properties.Resources.contains_invalid_values, Properties.Resources.App_Name);
                                        dgMapping.Rows[iRows].Cells[i].Selected = true;
                                        bValidates = false;
                                    }

                                    // A non-empty Destination PCC must pass IsAlphaNumeric. The
                                    // column caps entry at four characters.
                                    if (dgMapping.Columns[i].Name == "DestPCC" && bValidates)
                                        if (dgMapping.Rows[iRows].Cells[i].Value.ToString() != "" && !Validation.IsAlphaNumeric(dgMapping.Rows[iRows].Cells[i].Value.ToString()))
                                        {
                                            MessageBox.Show("Destination PCC " + Properties.Resources.should_contain_alphanumeric_characters, Properties.Resources.App_Name);
                                            dgMapping.Rows[iRows].Cells[i].Selected = true;
                                            bValidates = false;
                                        }

                                    // The value is copied even when a check failed; bValidates
                                    // alone stops the file from being written.
                                    row[i] = dgMapping.Rows[iRows].Cells[i].Value;
                                }
                            }

                            if (row.ItemArray.Length > 0)
                                dt.Rows.Add(row);
                        }
                    }
                    // With no data rows the table stays without columns or rows, and this message
                    // blocks the save.
                    if (bEmptyMapping)
                    {
                        MessageBox.Show("Mapping file must contain atleast one record", Properties.Resources.App_Name);
                        bValidates = false;
                    }

                    // Only a new file needs a typed name; a locked name came from the loaded file.
                    if (txtMapping.Enabled && txtMapping.Text == "")
                    {
                        MessageBox.Show("Please provide a File Name", Properties.Resources.App_Name);
                        txtMapping.Focus();
                        bValidates = false;
                    }
                    // The duplicate check runs on the built table even after an earlier failure,
                    // so one save can show more than one message.
                    if (Validation.IsDuplicateMapping(dt))
                    {
                        MessageBox.Show("Duplicate mapping entries are found in Mapping file(s).\n Please check or contact administrator", Properties.Resources.App_Name);
                        bValidates = false;
                    }

                    if (!bEmptyMapping && bValidates)
                    {
                        // The file goes to the startup folder, the same folder the name-clash
                        // check inspects.
                        dt.WriteXml(Path.Combine(Application.StartupPath, txtMapping.Text.Trim() + ".xml"));
                        // The caller's combo cell gets the name without extension, matching how
                        // the Load handler appends .xml. Adding the name to the cell's items makes
                        // it one of the cell's choices.
                        mappingFileCell.Value = txtMapping.Text.Trim();
                        mappingFileCell.Items.AddRange(new object[] { mappingFileCell.Value });
                        MessageBox.Show("Mapping file has been saved successfully", Properties.Resources.App_Name);
                        Close();
                    }
                }
            }
            catch (Exception ex)
            {
                // Save errors are logged and also shown to the user, unlike the other handlers,
                // which only log them.
                Logger.MakeEntry("", "", "", "", "", "", "", "", "", "", ex.Message, "false");
                MessageBox.Show(ex.Message, Properties.Resources.App_Name);
            }
        }

        /// <summary>
        /// To enable the character casing to upper for Mapping datagrid.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void dgMapping_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // Only text cells get upper-case entry; the Distributed By combo uses a ComboBox
            // editing control and is left as it is.
            if (e.Control is TextBox)
            {
                TextBox txtObject = (TextBox)e.Control;
                txtObject.CharacterCasing = CharacterCasing.Upper;
            }
        }

        #endregion

    }
}
