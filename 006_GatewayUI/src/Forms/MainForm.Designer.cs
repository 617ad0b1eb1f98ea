namespace GatewayUI.Forms
{
    partial class MainForm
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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.settingsControl = new GatewayUI.Controls.Settings.SettingsControl();
            this.servicePanel = new System.Windows.Forms.Panel();
            this.buttonSave = new System.Windows.Forms.Button();
            this.buttonRestart = new System.Windows.Forms.Button();
            this.buttonStop = new System.Windows.Forms.Button();
            this.buttonStart = new System.Windows.Forms.Button();
            this.labelServiceStatusValue = new System.Windows.Forms.Label();
            this.labelServiceStatus = new System.Windows.Forms.Label();
            this.labelUpdate = new System.Windows.Forms.Label();
            this.listViewLog = new System.Windows.Forms.ListView();
            this.columnHeaderTimestamp = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderLevel = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderMessage = new System.Windows.Forms.ColumnHeader();
            this.timerServiceStatus = new System.Windows.Forms.Timer(this.components);
            this.servicePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // settingsControl
            // 
            this.settingsControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.settingsControl.Location = new System.Drawing.Point(0, 0);
            this.settingsControl.Name = "settingsControl";
            this.settingsControl.Size = new System.Drawing.Size(698, 307);
            this.settingsControl.TabIndex = 0;
            // 
            // servicePanel
            // 
            this.servicePanel.Controls.Add(this.buttonSave);
            this.servicePanel.Controls.Add(this.buttonRestart);
            this.servicePanel.Controls.Add(this.buttonStop);
            this.servicePanel.Controls.Add(this.buttonStart);
            this.servicePanel.Controls.Add(this.labelServiceStatusValue);
            this.servicePanel.Controls.Add(this.labelServiceStatus);
            this.servicePanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.servicePanel.Location = new System.Drawing.Point(0, 307);
            this.servicePanel.Name = "servicePanel";
            this.servicePanel.Size = new System.Drawing.Size(698, 40);
            this.servicePanel.TabIndex = 1;
            // 
            // buttonSave
            // 
            this.buttonSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSave.Location = new System.Drawing.Point(611, 9);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(75, 23);
            this.buttonSave.TabIndex = 3;
            this.buttonSave.Text = "Save";
            this.buttonSave.UseVisualStyleBackColor = true;
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // buttonRestart
            // 
            this.buttonRestart.Location = new System.Drawing.Point(392, 9);
            this.buttonRestart.Name = "buttonRestart";
            this.buttonRestart.Size = new System.Drawing.Size(75, 23);
            this.buttonRestart.TabIndex = 2;
            this.buttonRestart.Text = "Restart";
            this.buttonRestart.UseVisualStyleBackColor = true;
            this.buttonRestart.Click += new System.EventHandler(this.buttonRestart_Click);
            // 
            // buttonStop
            // 
            this.buttonStop.Location = new System.Drawing.Point(311, 9);
            this.buttonStop.Name = "buttonStop";
            this.buttonStop.Size = new System.Drawing.Size(75, 23);
            this.buttonStop.TabIndex = 1;
            this.buttonStop.Text = "Stop";
            this.buttonStop.UseVisualStyleBackColor = true;
            this.buttonStop.Click += new System.EventHandler(this.buttonStop_Click);
            // 
            // buttonStart
            // 
            this.buttonStart.Location = new System.Drawing.Point(230, 9);
            this.buttonStart.Name = "buttonStart";
            this.buttonStart.Size = new System.Drawing.Size(75, 23);
            this.buttonStart.TabIndex = 0;
            this.buttonStart.Text = "Start";
            this.buttonStart.UseVisualStyleBackColor = true;
            this.buttonStart.Click += new System.EventHandler(this.buttonStart_Click);
            // 
            // labelServiceStatusValue
            // 
            this.labelServiceStatusValue.AutoSize = true;
            this.labelServiceStatusValue.Location = new System.Drawing.Point(110, 13);
            this.labelServiceStatusValue.Name = "labelServiceStatusValue";
            this.labelServiceStatusValue.Size = new System.Drawing.Size(25, 15);
            this.labelServiceStatusValue.TabIndex = 5;
            this.labelServiceStatusValue.Text = "n/a";
            // 
            // labelServiceStatus
            // 
            this.labelServiceStatus.AutoSize = true;
            this.labelServiceStatus.Location = new System.Drawing.Point(12, 13);
            this.labelServiceStatus.Name = "labelServiceStatus";
            this.labelServiceStatus.Size = new System.Drawing.Size(85, 15);
            this.labelServiceStatus.TabIndex = 4;
            this.labelServiceStatus.Text = "Service status:";
            // 
            // labelUpdate
            // 
            this.labelUpdate.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelUpdate.Location = new System.Drawing.Point(0, 347);
            this.labelUpdate.Name = "labelUpdate";
            this.labelUpdate.Padding = new System.Windows.Forms.Padding(9, 0, 0, 0);
            this.labelUpdate.Size = new System.Drawing.Size(698, 23);
            this.labelUpdate.TabIndex = 2;
            this.labelUpdate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // listViewLog
            // 
            this.listViewLog.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderTimestamp,
            this.columnHeaderLevel,
            this.columnHeaderMessage});
            this.listViewLog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewLog.FullRowSelect = true;
            this.listViewLog.HideSelection = false;
            this.listViewLog.Location = new System.Drawing.Point(0, 370);
            this.listViewLog.Name = "listViewLog";
            this.listViewLog.Size = new System.Drawing.Size(698, 230);
            this.listViewLog.TabIndex = 3;
            this.listViewLog.UseCompatibleStateImageBehavior = false;
            this.listViewLog.View = System.Windows.Forms.View.Details;
            // 
            // columnHeaderTimestamp
            // 
            this.columnHeaderTimestamp.Text = "Time";
            this.columnHeaderTimestamp.Width = 150;
            // 
            // columnHeaderLevel
            // 
            this.columnHeaderLevel.Text = "Level";
            this.columnHeaderLevel.Width = 80;
            // 
            // columnHeaderMessage
            // 
            this.columnHeaderMessage.Text = "Message";
            this.columnHeaderMessage.Width = 460;
            // 
            // timerServiceStatus
            // 
            this.timerServiceStatus.Enabled = true;
            this.timerServiceStatus.Interval = 2000;
            this.timerServiceStatus.Tick += new System.EventHandler(this.timerServiceStatus_Tick);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(698, 600);
            this.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.Controls.Add(this.listViewLog);
            this.Controls.Add(this.labelUpdate);
            this.Controls.Add(this.servicePanel);
            this.Controls.Add(this.settingsControl);
            this.MinimumSize = new System.Drawing.Size(714, 500);
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "SimplexGate Gateway";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainForm_FormClosed);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.servicePanel.ResumeLayout(false);
            this.servicePanel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private GatewayUI.Controls.Settings.SettingsControl settingsControl;
        private Panel servicePanel;
        private Button buttonSave;
        private Button buttonRestart;
        private Button buttonStop;
        private Button buttonStart;
        private Label labelServiceStatusValue;
        private Label labelServiceStatus;
        private Label labelUpdate;
        private ListView listViewLog;
        private ColumnHeader columnHeaderTimestamp;
        private ColumnHeader columnHeaderLevel;
        private ColumnHeader columnHeaderMessage;
        private System.Windows.Forms.Timer timerServiceStatus;
    }
}
