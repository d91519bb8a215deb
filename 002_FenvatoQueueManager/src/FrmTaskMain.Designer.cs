namespace Fenvato.QueueManager
{
    partial class FrmTaskMain
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            this.bindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.dgTaskMain = new System.Windows.Forms.DataGridView();
            this.FPCC = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FQueueN = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FCat = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.addNote = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.Notepad = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mappingFile = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.btnMapping = new System.Windows.Forms.DataGridViewButtonColumn();
            this.dgTaskMainUTK = new System.Windows.Forms.DataGridView();
            this.FromPCC = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Airline = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Days = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnSaveSettings = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgTaskMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgTaskMainUTK)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.dgTaskMainUTK);
            this.groupBox1.Controls.Add(this.btnSaveSettings);
            this.groupBox1.Controls.Add(this.dgTaskMain);
            this.groupBox1.Location = new System.Drawing.Point(6, -2);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(821, 495);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // dgTaskMain
            // 
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgTaskMain.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgTaskMain.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgTaskMain.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.FPCC,
            this.FQueueN,
            this.FCat,
            this.addNote,
            this.Notepad,
            this.mappingFile,
            this.btnMapping});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgTaskMain.DefaultCellStyle = dataGridViewCellStyle2;
            this.dgTaskMain.Location = new System.Drawing.Point(4, 9);
            this.dgTaskMain.Name = "dgTaskMain";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgTaskMain.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dgTaskMain.Size = new System.Drawing.Size(817, 454);
            this.dgTaskMain.TabIndex = 1;
            this.dgTaskMain.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgTaskMain_CellClick);
            this.dgTaskMain.DefaultValuesNeeded += new System.Windows.Forms.DataGridViewRowEventHandler(this.dgTaskMain_DefaultValuesNeeded);
            this.dgTaskMain.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.dgTaskMain_EditingControlShowing);
            // 
            // FPCC
            // 
            this.FPCC.Frozen = true;
            this.FPCC.HeaderText = "From PCC";
            this.FPCC.MaxInputLength = 4;
            this.FPCC.Name = "FPCC";
            this.FPCC.ToolTipText = "Allow only max 4 alpha numeric chars.";
            // 
            // FQueueN
            // 
            this.FQueueN.Frozen = true;
            this.FQueueN.HeaderText = "From Queue Number";
            this.FQueueN.MaxInputLength = 2;
            this.FQueueN.Name = "FQueueN";
            this.FQueueN.Width = 130;
            // 
            // FCat
            // 
            this.FCat.Frozen = true;
            this.FCat.HeaderText = "From Category";
            this.FCat.MaxInputLength = 3;
            this.FCat.Name = "FCat";
            // 
            // addNote
            // 
            this.addNote.Frozen = true;
            this.addNote.HeaderText = "Add Note";
            this.addNote.Items.AddRange(new object[] {
            "Y",
            "N"});
            this.addNote.Name = "addNote";
            this.addNote.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.addNote.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.addNote.Width = 80;
            // 
            // Notepad
            // 
            this.Notepad.Frozen = true;
            this.Notepad.HeaderText = "Notepad";
            this.Notepad.Name = "Notepad";
            this.Notepad.Width = 140;
            // 
            // mappingFile
            // 
            this.mappingFile.Frozen = true;
            this.mappingFile.HeaderText = "Mapping File";
            this.mappingFile.Name = "mappingFile";
            this.mappingFile.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.mappingFile.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.mappingFile.Width = 120;
            // 
            // btnMapping
            // 
            this.btnMapping.Frozen = true;
            this.btnMapping.HeaderText = "Select Mapping";
            this.btnMapping.Name = "btnMapping";
            this.btnMapping.Text = "Browse";
            this.btnMapping.ToolTipText = "Click here to Select the Mapping file";
            this.btnMapping.UseColumnTextForButtonValue = true;
            // 
            // dgTaskMainUTK
            // 
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgTaskMainUTK.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.dgTaskMainUTK.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgTaskMainUTK.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.FromPCC,
            this.Airline,
            this.Days});
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle5.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle5.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgTaskMainUTK.DefaultCellStyle = dataGridViewCellStyle5;
            this.dgTaskMainUTK.Location = new System.Drawing.Point(3, 9);
            this.dgTaskMainUTK.Name = "dgTaskMainUTK";
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle6.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle6.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle6.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle6.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgTaskMainUTK.RowHeadersDefaultCellStyle = dataGridViewCellStyle6;
            this.dgTaskMainUTK.Size = new System.Drawing.Size(394, 263);
            this.dgTaskMainUTK.TabIndex = 2;
            this.dgTaskMainUTK.Visible = false;
            this.dgTaskMainUTK.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.dgTaskMainUTK_EditingControlShowing);
            // 
            // FromPCC
            // 
            this.FromPCC.Frozen = true;
            this.FromPCC.HeaderText = "From PCC";
            this.FromPCC.MaxInputLength = 4;
            this.FromPCC.Name = "FromPCC";
            this.FromPCC.ToolTipText = "Allow only max 4 alpha numeric chars.";
            // 
            // Airline
            // 
            this.Airline.Frozen = true;
            this.Airline.HeaderText = "Airlines";
            this.Airline.MaxInputLength = 14;
            this.Airline.Name = "Airline";
            this.Airline.Width = 150;
            // 
            // Days
            // 
            this.Days.Frozen = true;
            this.Days.HeaderText = "Days";
            this.Days.MaxInputLength = 5;
            this.Days.Name = "Days";
            // 
            // btnSaveSettings
            // 
            this.btnSaveSettings.Location = new System.Drawing.Point(713, 467);
            this.btnSaveSettings.Name = "btnSaveSettings";
            this.btnSaveSettings.Size = new System.Drawing.Size(108, 22);
            this.btnSaveSettings.TabIndex = 1;
            this.btnSaveSettings.Text = "Save Settings";
            this.btnSaveSettings.UseVisualStyleBackColor = true;
            this.btnSaveSettings.Click += new System.EventHandler(this.btnSaveSettings_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // FrmTaskMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(834, 496);
            this.Controls.Add(this.groupBox1);
            this.MaximizeBox = false;
            this.Name = "FrmTaskMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Task Maintenance";
            this.Load += new System.EventHandler(this.frmTaskMain_Load);
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgTaskMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgTaskMainUTK)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.BindingSource bindingSource1;
        private System.Windows.Forms.GroupBox groupBox1;
        public System.Windows.Forms.DataGridView dgTaskMain;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.Button btnSaveSettings;
        public System.Windows.Forms.DataGridView dgTaskMainUTK;
        private System.Windows.Forms.DataGridViewTextBoxColumn FPCC;
        private System.Windows.Forms.DataGridViewTextBoxColumn FQueueN;
        private System.Windows.Forms.DataGridViewTextBoxColumn FCat;
        private System.Windows.Forms.DataGridViewComboBoxColumn addNote;
        private System.Windows.Forms.DataGridViewTextBoxColumn Notepad;
        private System.Windows.Forms.DataGridViewComboBoxColumn mappingFile;
        private System.Windows.Forms.DataGridViewButtonColumn btnMapping;
        private System.Windows.Forms.DataGridViewTextBoxColumn FromPCC;
        private System.Windows.Forms.DataGridViewTextBoxColumn Airline;
        private System.Windows.Forms.DataGridViewTextBoxColumn Days;
    }
}
