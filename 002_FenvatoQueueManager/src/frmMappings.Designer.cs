using System;
using System.IO;
using System.Windows.Forms;
using System.Xml.Linq;
using Fenvato.QueueManager.AppCode;

namespace Fenvato.QueueManager
{
    public partial class frmMappings : System.Windows.Forms.Form
    {

        #region Windows Form Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private DataGridViewComboBoxCell mappingFileCell = null;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="mappingFileCell">The mapping file cell of the task row.</param>
        public frmMappings(DataGridViewComboBoxCell mappingFileCell)
        {
            InitializeComponent();
            this.mappingFileCell = mappingFileCell;
        }

        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="disposing">Disposing</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Initialize
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.bindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.txtMapping = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnSaveStng = new System.Windows.Forms.Button();
            this.dgMapping = new System.Windows.Forms.DataGridView();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.btnExisting = new System.Windows.Forms.Button();
            this.btnImport = new System.Windows.Forms.Button();
            this.btnNew = new System.Windows.Forms.Button();
            this.PrefixAgentSine = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.AgentSine = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.AgentName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DIAC = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CI = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DIX = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.QueueNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Category = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DestPCC = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DestributedBy = new System.Windows.Forms.DataGridViewComboBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).BeginInit();
            this.panel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgMapping)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.txtMapping);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Location = new System.Drawing.Point(4, 14);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(417, 34);
            this.panel1.TabIndex = 0;
            // 
            // txtMapping
            // 
            this.txtMapping.Location = new System.Drawing.Point(123, 6);
            this.txtMapping.Name = "txtMapping";
            this.txtMapping.Size = new System.Drawing.Size(288, 20);
            this.txtMapping.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(98, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Mapping File Name";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnSaveStng);
            this.groupBox1.Controls.Add(this.dgMapping);
            this.groupBox1.Controls.Add(this.panel1);
            this.groupBox1.Location = new System.Drawing.Point(5, 48);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(928, 436);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Visible = false;
            // 
            // btnSaveStng
            // 
            this.btnSaveStng.Location = new System.Drawing.Point(815, 411);
            this.btnSaveStng.Name = "btnSaveStng";
            this.btnSaveStng.Size = new System.Drawing.Size(108, 22);
            this.btnSaveStng.TabIndex = 2;
            this.btnSaveStng.Text = "Save Settings";
            this.btnSaveStng.UseVisualStyleBackColor = true;
            this.btnSaveStng.Click += new System.EventHandler(this.btnSaveStng_Click);
            // 
            // dgMapping
            // 
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgMapping.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgMapping.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgMapping.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.PrefixAgentSine,
            this.AgentSine,
            this.AgentName,
            this.DIAC,
            this.CI,
            this.DIX,
            this.QueueNo,
            this.Category,
            this.DestPCC,
            this.DestributedBy});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgMapping.DefaultCellStyle = dataGridViewCellStyle2;
            this.dgMapping.Location = new System.Drawing.Point(4, 58);
            this.dgMapping.Name = "dgMapping";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgMapping.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dgMapping.Size = new System.Drawing.Size(919, 351);
            this.dgMapping.TabIndex = 2;
            this.dgMapping.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.dgMapping_EditingControlShowing);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.btnExisting);
            this.groupBox2.Controls.Add(this.btnImport);
            this.groupBox2.Controls.Add(this.btnNew);
            this.groupBox2.Location = new System.Drawing.Point(5, 1);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(286, 50);
            this.groupBox2.TabIndex = 0;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Select Mapping";
            // 
            // btnExisting
            // 
            this.btnExisting.Location = new System.Drawing.Point(191, 16);
            this.btnExisting.Name = "btnExisting";
            this.btnExisting.Size = new System.Drawing.Size(89, 25);
            this.btnExisting.TabIndex = 2;
            this.btnExisting.Text = "Use Existing";
            this.btnExisting.UseVisualStyleBackColor = true;
            this.btnExisting.Click += new System.EventHandler(this.btnExisting_Click);
            // 
            // btnImport
            // 
            this.btnImport.Location = new System.Drawing.Point(92, 16);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(93, 25);
            this.btnImport.TabIndex = 1;
            this.btnImport.Text = "Import Records";
            this.btnImport.UseVisualStyleBackColor = true;
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // btnNew
            // 
            this.btnNew.Location = new System.Drawing.Point(6, 17);
            this.btnNew.Name = "btnNew";
            this.btnNew.Size = new System.Drawing.Size(80, 24);
            this.btnNew.TabIndex = 0;
            this.btnNew.Text = "Create New";
            this.btnNew.UseVisualStyleBackColor = true;
            this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
            // 
            // PrefixAgentSine
            // 
            this.PrefixAgentSine.Frozen = true;
            this.PrefixAgentSine.HeaderText = "Prefix Agent Sine";
            this.PrefixAgentSine.MaxInputLength = 5;
            this.PrefixAgentSine.Name = "PrefixAgentSine";
            this.PrefixAgentSine.Width = 115;
            // 
            // AgentSine
            // 
            this.AgentSine.Frozen = true;
            this.AgentSine.HeaderText = "Agent Sine";
            this.AgentSine.Name = "AgentSine";
            this.AgentSine.Width = 85;
            // 
            // AgentName
            // 
            this.AgentName.Frozen = true;
            this.AgentName.HeaderText = "Agent Name";
            this.AgentName.Name = "AgentName";
            this.AgentName.Width = 95;
            // 
            // DIAC
            // 
            this.DIAC.Frozen = true;
            this.DIAC.HeaderText = "DI.AC";
            this.DIAC.Name = "DIAC";
            this.DIAC.Width = 70;
            // 
            // CI
            // 
            this.CI.Frozen = true;
            this.CI.HeaderText = "CI";
            this.CI.Name = "CI";
            this.CI.Width = 70;
            // 
            // DIX
            // 
            this.DIX.Frozen = true;
            this.DIX.HeaderText = "DI.X";
            this.DIX.Name = "DIX";
            this.DIX.Width = 70;
            // 
            // QueueNo
            // 
            this.QueueNo.Frozen = true;
            this.QueueNo.HeaderText = "QueueNo";
            this.QueueNo.MaxInputLength = 2;
            this.QueueNo.Name = "QueueNo";
            this.QueueNo.Width = 80;
            // 
            // Category
            // 
            this.Category.Frozen = true;
            this.Category.HeaderText = "Category";
            this.Category.MaxInputLength = 3;
            this.Category.Name = "Category";
            this.Category.Width = 70;
            // 
            // DestPCC
            // 
            this.DestPCC.Frozen = true;
            this.DestPCC.HeaderText = "Destination PCC";
            this.DestPCC.MaxInputLength = 4;
            this.DestPCC.Name = "DestPCC";
            this.DestPCC.Width = 110;
            // 
            // DestributedBy
            // 
            this.DestributedBy.Frozen = true;
            this.DestributedBy.HeaderText = "Distributed By";
            this.DestributedBy.Items.AddRange(new object[] {
            "SINE",
            "NAME",
            "DI.AC",
            "CI",
            "DI.X"});
            this.DestributedBy.Name = "DestributedBy";
            this.DestributedBy.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.DestributedBy.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.DestributedBy.Width = 110;
            // 
            // frmMappings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(935, 488);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.MaximizeBox = false;
            this.Name = "frmMappings";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Mappings";
            this.Load += new System.EventHandler(this.frmMappings_Load);
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgMapping)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private BindingSource bindingSource1;
        private Panel panel1;
        private Label label1;
        private GroupBox groupBox1;
        private DataGridView dgMapping;
        private OpenFileDialog openFileDialog1;
        private Button btnSaveStng;
        private GroupBox groupBox2;
        private Button btnExisting;
        private Button btnImport;
        private Button btnNew;
        private TextBox txtMapping;
        private DataGridViewTextBoxColumn PrefixAgentSine;
        private DataGridViewTextBoxColumn AgentSine;
        private DataGridViewTextBoxColumn AgentName;
        private DataGridViewTextBoxColumn DIAC;
        private DataGridViewTextBoxColumn CI;
        private DataGridViewTextBoxColumn DIX;
        private DataGridViewTextBoxColumn QueueNo;
        private DataGridViewTextBoxColumn Category;
        private DataGridViewTextBoxColumn DestPCC;
        private DataGridViewComboBoxColumn DestributedBy;
    }

}
