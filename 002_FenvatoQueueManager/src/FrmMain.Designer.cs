namespace Fenvato.QueueManager
{
    partial class FrmMain
    {
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblpnrMoveFail = new System.Windows.Forms.Label();
            this.lblpnrMoveSuccess = new System.Windows.Forms.Label();
            this.btnStart = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.btnStop = new System.Windows.Forms.Button();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.lstActionLog = new System.Windows.Forms.ListBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.lblpnrMoveFromFailQFail = new System.Windows.Forms.Label();
            this.lblpnrMoveFromFailQSuccess = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.lblpnrMoveToFailQFail = new System.Windows.Forms.Label();
            this.lblpnrMoveToFailQSuccess = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lblMoveQueue = new System.Windows.Forms.Label();
            this.lblRetrieveDataFromQueue = new System.Windows.Forms.Label();
            this.lblPeekQueue = new System.Windows.Forms.Label();
            this.lblCountDown = new System.Windows.Forms.Label();
            this.QMmenuStrip = new System.Windows.Forms.MenuStrip();
            this.settingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.taskMaintToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SearchToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.button1 = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.QMmenuStrip.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lblpnrMoveFail);
            this.panel1.Controls.Add(this.lblpnrMoveSuccess);
            this.panel1.Controls.Add(this.btnStart);
            this.panel1.Controls.Add(this.label6);
            this.panel1.Controls.Add(this.label5);
            this.panel1.Controls.Add(this.btnStop);
            this.panel1.Controls.Add(this.groupBox4);
            this.panel1.Controls.Add(this.groupBox3);
            this.panel1.Controls.Add(this.groupBox2);
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Location = new System.Drawing.Point(1, 26);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(665, 430);
            this.panel1.TabIndex = 0;
            // 
            // lblpnrMoveFail
            // 
            this.lblpnrMoveFail.AutoSize = true;
            this.lblpnrMoveFail.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblpnrMoveFail.Location = new System.Drawing.Point(556, 15);
            this.lblpnrMoveFail.Name = "lblpnrMoveFail";
            this.lblpnrMoveFail.Size = new System.Drawing.Size(49, 13);
            this.lblpnrMoveFail.TabIndex = 11;
            this.lblpnrMoveFail.Text = "9999999";
            // 
            // lblpnrMoveSuccess
            // 
            this.lblpnrMoveSuccess.AutoSize = true;
            this.lblpnrMoveSuccess.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblpnrMoveSuccess.Location = new System.Drawing.Point(331, 15);
            this.lblpnrMoveSuccess.Name = "lblpnrMoveSuccess";
            this.lblpnrMoveSuccess.Size = new System.Drawing.Size(49, 13);
            this.lblpnrMoveSuccess.TabIndex = 10;
            this.lblpnrMoveSuccess.Text = "9999999";
            // 
            // btnStart
            // 
            this.btnStart.Location = new System.Drawing.Point(8, 4);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new System.Drawing.Size(115, 27);
            this.btnStart.TabIndex = 9;
            this.btnStart.Text = "START Processing...";
            this.btnStart.UseVisualStyleBackColor = true;
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click_1);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(440, 15);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(102, 13);
            this.label6.TabIndex = 8;
            this.label6.Text = "PNR Failed to move";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(197, 15);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(126, 13);
            this.label5.TabIndex = 7;
            this.label5.Text = "PNR Moved successfully";
            // 
            // btnStop
            // 
            this.btnStop.Location = new System.Drawing.Point(8, 4);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(115, 27);
            this.btnStop.TabIndex = 3;
            this.btnStop.Text = "STOP Processing...";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click_1);
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.groupBox5);
            this.groupBox4.Controls.Add(this.lstActionLog);
            this.groupBox4.Location = new System.Drawing.Point(3, 140);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(658, 286);
            this.groupBox4.TabIndex = 2;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Action Log";
            // 
            // lstActionLog
            // 
            this.lstActionLog.FormattingEnabled = true;
            this.lstActionLog.Location = new System.Drawing.Point(6, 16);
            this.lstActionLog.Name = "lstActionLog";
            this.lstActionLog.Size = new System.Drawing.Size(649, 264);
            this.lstActionLog.TabIndex = 0;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.lblpnrMoveFromFailQFail);
            this.groupBox3.Controls.Add(this.lblpnrMoveFromFailQSuccess);
            this.groupBox3.Controls.Add(this.label9);
            this.groupBox3.Controls.Add(this.label10);
            this.groupBox3.Location = new System.Drawing.Point(314, 96);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(344, 43);
            this.groupBox3.TabIndex = 1;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "From Fail Category";
            // 
            // lblpnrMoveFromFailQFail
            // 
            this.lblpnrMoveFromFailQFail.AutoSize = true;
            this.lblpnrMoveFromFailQFail.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblpnrMoveFromFailQFail.Location = new System.Drawing.Point(255, 17);
            this.lblpnrMoveFromFailQFail.Name = "lblpnrMoveFromFailQFail";
            this.lblpnrMoveFromFailQFail.Size = new System.Drawing.Size(49, 13);
            this.lblpnrMoveFromFailQFail.TabIndex = 14;
            this.lblpnrMoveFromFailQFail.Text = "9999999";
            // 
            // lblpnrMoveFromFailQSuccess
            // 
            this.lblpnrMoveFromFailQSuccess.AutoSize = true;
            this.lblpnrMoveFromFailQSuccess.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblpnrMoveFromFailQSuccess.Location = new System.Drawing.Point(100, 19);
            this.lblpnrMoveFromFailQSuccess.Name = "lblpnrMoveFromFailQSuccess";
            this.lblpnrMoveFromFailQSuccess.Size = new System.Drawing.Size(49, 13);
            this.lblpnrMoveFromFailQSuccess.TabIndex = 13;
            this.lblpnrMoveFromFailQSuccess.Text = "9999999";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(188, 17);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(68, 13);
            this.label9.TabIndex = 11;
            this.label9.Text = "Move Failed:";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(20, 18);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(81, 13);
            this.label10.TabIndex = 10;
            this.label10.Text = "Move Success:";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.lblpnrMoveToFailQFail);
            this.groupBox2.Controls.Add(this.lblpnrMoveToFailQSuccess);
            this.groupBox2.Controls.Add(this.label8);
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Location = new System.Drawing.Point(6, 96);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(304, 43);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "To Fail Category";
            // 
            // lblpnrMoveToFailQFail
            // 
            this.lblpnrMoveToFailQFail.AutoSize = true;
            this.lblpnrMoveToFailQFail.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblpnrMoveToFailQFail.Location = new System.Drawing.Point(222, 18);
            this.lblpnrMoveToFailQFail.Name = "lblpnrMoveToFailQFail";
            this.lblpnrMoveToFailQFail.Size = new System.Drawing.Size(49, 13);
            this.lblpnrMoveToFailQFail.TabIndex = 13;
            this.lblpnrMoveToFailQFail.Text = "9999999";
            // 
            // lblpnrMoveToFailQSuccess
            // 
            this.lblpnrMoveToFailQSuccess.AutoSize = true;
            this.lblpnrMoveToFailQSuccess.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblpnrMoveToFailQSuccess.Location = new System.Drawing.Point(85, 21);
            this.lblpnrMoveToFailQSuccess.Name = "lblpnrMoveToFailQSuccess";
            this.lblpnrMoveToFailQSuccess.Size = new System.Drawing.Size(49, 13);
            this.lblpnrMoveToFailQSuccess.TabIndex = 12;
            this.lblpnrMoveToFailQSuccess.Text = "9999999";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(155, 18);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(68, 13);
            this.label8.TabIndex = 9;
            this.label8.Text = "Move Failed:";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(8, 20);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(81, 13);
            this.label7.TabIndex = 8;
            this.label7.Text = "Move Success:";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lblMoveQueue);
            this.groupBox1.Controls.Add(this.lblRetrieveDataFromQueue);
            this.groupBox1.Controls.Add(this.lblPeekQueue);
            this.groupBox1.Controls.Add(this.lblCountDown);
            this.groupBox1.Location = new System.Drawing.Point(5, 37);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(654, 56);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Status";
            // 
            // lblMoveQueue
            // 
            this.lblMoveQueue.AutoSize = true;
            this.lblMoveQueue.BackColor = System.Drawing.SystemColors.GrayText;
            this.lblMoveQueue.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMoveQueue.Location = new System.Drawing.Point(451, 24);
            this.lblMoveQueue.Name = "lblMoveQueue";
            this.lblMoveQueue.Size = new System.Drawing.Size(197, 16);
            this.lblMoveQueue.TabIndex = 3;
            this.lblMoveQueue.Text = "Move PNR to destination queue";
            // 
            // lblRetrieveDataFromQueue
            // 
            this.lblRetrieveDataFromQueue.AutoSize = true;
            this.lblRetrieveDataFromQueue.BackColor = System.Drawing.SystemColors.GrayText;
            this.lblRetrieveDataFromQueue.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRetrieveDataFromQueue.Location = new System.Drawing.Point(250, 24);
            this.lblRetrieveDataFromQueue.Name = "lblRetrieveDataFromQueue";
            this.lblRetrieveDataFromQueue.Size = new System.Drawing.Size(161, 16);
            this.lblRetrieveDataFromQueue.TabIndex = 2;
            this.lblRetrieveDataFromQueue.Text = "Retrieve PNR from queue";
            // 
            // lblPeekQueue
            // 
            this.lblPeekQueue.AutoSize = true;
            this.lblPeekQueue.BackColor = System.Drawing.SystemColors.GrayText;
            this.lblPeekQueue.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPeekQueue.Location = new System.Drawing.Point(129, 24);
            this.lblPeekQueue.Name = "lblPeekQueue";
            this.lblPeekQueue.Size = new System.Drawing.Size(81, 16);
            this.lblPeekQueue.TabIndex = 1;
            this.lblPeekQueue.Text = "Peek queue";
            // 
            // lblCountDown
            // 
            this.lblCountDown.AutoSize = true;
            this.lblCountDown.BackColor = System.Drawing.SystemColors.GrayText;
            this.lblCountDown.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCountDown.Location = new System.Drawing.Point(12, 24);
            this.lblCountDown.Name = "lblCountDown";
            this.lblCountDown.Size = new System.Drawing.Size(77, 16);
            this.lblCountDown.TabIndex = 0;
            this.lblCountDown.Text = "Count down";
            // 
            // QMmenuStrip
            // 
            this.QMmenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.settingsToolStripMenuItem,
            this.taskMaintToolStripMenuItem,
            this.SearchToolStripMenuItem,
            this.aboutToolStripMenuItem1});
            this.QMmenuStrip.Location = new System.Drawing.Point(0, 0);
            this.QMmenuStrip.Name = "QMmenuStrip";
            this.QMmenuStrip.Size = new System.Drawing.Size(669, 24);
            this.QMmenuStrip.TabIndex = 2;
            this.QMmenuStrip.Text = "menuStrip1";
            // 
            // settingsToolStripMenuItem
            // 
            this.settingsToolStripMenuItem.Name = "settingsToolStripMenuItem";
            this.settingsToolStripMenuItem.Size = new System.Drawing.Size(58, 20);
            this.settingsToolStripMenuItem.Text = "Settings";
            this.settingsToolStripMenuItem.Click += new System.EventHandler(this.SettingsToolStripMenuItemClick);
            // 
            // taskMaintToolStripMenuItem
            // 
            this.taskMaintToolStripMenuItem.Name = "taskMaintToolStripMenuItem";
            this.taskMaintToolStripMenuItem.Size = new System.Drawing.Size(67, 20);
            this.taskMaintToolStripMenuItem.Text = "TaskMaint";
            this.taskMaintToolStripMenuItem.Click += new System.EventHandler(this.TaskMaintToolStripMenuItemClick);
            // 
            // SearchToolStripMenuItem
            // 
            this.SearchToolStripMenuItem.Name = "SearchToolStripMenuItem";
            this.SearchToolStripMenuItem.Size = new System.Drawing.Size(52, 20);
            this.SearchToolStripMenuItem.Text = "Search";
            this.SearchToolStripMenuItem.Click += new System.EventHandler(this.SearchToolStripMenuItemClick);
            // 
            // aboutToolStripMenuItem1
            // 
            this.aboutToolStripMenuItem1.Name = "aboutToolStripMenuItem1";
            this.aboutToolStripMenuItem1.Size = new System.Drawing.Size(48, 20);
            this.aboutToolStripMenuItem1.Text = "About";
            this.aboutToolStripMenuItem1.Click += new System.EventHandler(this.aboutToolStripMenuItem1_Click);
            // 
            // timer1
            // 
            this.timer1.Interval = 1000;
            this.timer1.Tick += new System.EventHandler(this.Timer1Tick);
            // 
            // groupBox5
            // 
            this.groupBox5.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.groupBox5.Controls.Add(this.button1);
            this.groupBox5.Controls.Add(this.progressBar1);
            this.groupBox5.Controls.Add(this.label1);
            this.groupBox5.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.groupBox5.Location = new System.Drawing.Point(103, 37);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(455, 227);
            this.groupBox5.TabIndex = 1;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Queuing unticketed PNRs";
            this.groupBox5.Visible = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(149, 41);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(143, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Processing PCC 386 of 1000";
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(37, 101);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(385, 46);
            this.progressBar1.TabIndex = 1;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(192, 173);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(81, 23);
            this.button1.TabIndex = 2;
            this.button1.Text = "Cancel";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // FrmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(669, 458);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.QMmenuStrip);
            this.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.IsMdiContainer = true;
            this.MainMenuStrip = this.QMmenuStrip;
            this.MaximizeBox = false;
            this.Name = "FrmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Queue Manager";
            this.Load += new System.EventHandler(this.FrmMainLoad);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.QMmenuStrip.ResumeLayout(false);
            this.QMmenuStrip.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Button btnStop;
        private System.Windows.Forms.MenuStrip QMmenuStrip;
        private System.Windows.Forms.ToolStripMenuItem settingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem taskMaintToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem SearchToolStripMenuItem;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem1;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.ListBox lstActionLog;
        private System.Windows.Forms.Label lblCountDown;
        private System.Windows.Forms.Label lblMoveQueue;
        private System.Windows.Forms.Label lblRetrieveDataFromQueue;
        private System.Windows.Forms.Label lblPeekQueue;
        private System.Windows.Forms.Button btnStart;
        private System.Windows.Forms.Label lblpnrMoveFail;
        private System.Windows.Forms.Label lblpnrMoveSuccess;
        private System.Windows.Forms.Label lblpnrMoveFromFailQFail;
        private System.Windows.Forms.Label lblpnrMoveFromFailQSuccess;
        private System.Windows.Forms.Label lblpnrMoveToFailQFail;
        private System.Windows.Forms.Label lblpnrMoveToFailQSuccess;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.ProgressBar progressBar1;
    }
}
