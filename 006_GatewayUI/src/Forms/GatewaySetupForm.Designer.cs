namespace GatewayUI.Forms
{
    partial class GatewaySetupForm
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
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GatewaySetupForm));
            this.buttonsPanel = new System.Windows.Forms.Panel();
            this.buttonNext = new System.Windows.Forms.Button();
            this.buttonBack = new System.Windows.Forms.Button();
            this.loginPanel = new System.Windows.Forms.Panel();
            this.buttonPasswordShowHide = new System.Windows.Forms.Button();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.textBoxControllerUrl = new System.Windows.Forms.TextBox();
            this.labelLoginControllerUrl = new System.Windows.Forms.Label();
            this.textBoxPassword = new System.Windows.Forms.TextBox();
            this.labelAccessToken = new System.Windows.Forms.Label();
            this.textBoxUsername = new System.Windows.Forms.TextBox();
            this.labelUsername = new System.Windows.Forms.Label();
            this.organizationPanel = new System.Windows.Forms.Panel();
            this.listViewOrganizations = new System.Windows.Forms.ListView();
            this.columnHeaderId = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderCompany = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderAddress = new System.Windows.Forms.ColumnHeader();
            this.labelOrganization = new System.Windows.Forms.Label();
            this.gatewayPanel = new System.Windows.Forms.Panel();
            this.listViewGateways = new System.Windows.Forms.ListView();
            this.columnHeaderName = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderCommonName = new System.Windows.Forms.ColumnHeader();
            this.labelGateway = new System.Windows.Forms.Label();
            this.buttonsPanel.SuspendLayout();
            this.loginPanel.SuspendLayout();
            this.organizationPanel.SuspendLayout();
            this.gatewayPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonsPanel
            // 
            this.buttonsPanel.Controls.Add(this.buttonNext);
            this.buttonsPanel.Controls.Add(this.buttonBack);
            this.buttonsPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.buttonsPanel.Location = new System.Drawing.Point(0, 246);
            this.buttonsPanel.Name = "buttonsPanel";
            this.buttonsPanel.Size = new System.Drawing.Size(528, 40);
            this.buttonsPanel.TabIndex = 2;
            // 
            // buttonNext
            // 
            this.buttonNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonNext.Location = new System.Drawing.Point(441, 9);
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.Size = new System.Drawing.Size(75, 23);
            this.buttonNext.TabIndex = 1;
            this.buttonNext.Text = "Next";
            this.buttonNext.UseVisualStyleBackColor = true;
            this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
            // 
            // buttonBack
            // 
            this.buttonBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonBack.Location = new System.Drawing.Point(360, 9);
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Size = new System.Drawing.Size(75, 23);
            this.buttonBack.TabIndex = 0;
            this.buttonBack.Text = "Back";
            this.buttonBack.UseVisualStyleBackColor = true;
            this.buttonBack.Click += new System.EventHandler(this.buttonBack_Click);
            // 
            // loginPanel
            // 
            this.loginPanel.Controls.Add(this.buttonPasswordShowHide);
            this.loginPanel.Controls.Add(this.textBoxControllerUrl);
            this.loginPanel.Controls.Add(this.labelLoginControllerUrl);
            this.loginPanel.Controls.Add(this.textBoxPassword);
            this.loginPanel.Controls.Add(this.labelAccessToken);
            this.loginPanel.Controls.Add(this.textBoxUsername);
            this.loginPanel.Controls.Add(this.labelUsername);
            this.loginPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.loginPanel.Location = new System.Drawing.Point(0, 0);
            this.loginPanel.Name = "loginPanel";
            this.loginPanel.Size = new System.Drawing.Size(528, 246);
            this.loginPanel.TabIndex = 3;
            // 
            // buttonPasswordShowHide
            // 
            this.buttonPasswordShowHide.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonPasswordShowHide.FlatAppearance.BorderSize = 0;
            this.buttonPasswordShowHide.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonPasswordShowHide.ForeColor = System.Drawing.SystemColors.WindowText;
            this.buttonPasswordShowHide.ImageIndex = 0;
            this.buttonPasswordShowHide.ImageList = this.imageList;
            this.buttonPasswordShowHide.Location = new System.Drawing.Point(455, 80);
            this.buttonPasswordShowHide.Name = "buttonPasswordShowHide";
            this.buttonPasswordShowHide.Size = new System.Drawing.Size(21, 20);
            this.buttonPasswordShowHide.TabIndex = 3;
            this.buttonPasswordShowHide.UseVisualStyleBackColor = true;
            this.buttonPasswordShowHide.Click += new System.EventHandler(this.buttonPasswordShowHide_Click);
            // 
            // imageList
            // 
            this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "eye.png");
            this.imageList.Images.SetKeyName(1, "eye-off.png");
            // 
            // textBoxControllerUrl
            // 
            this.textBoxControllerUrl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxControllerUrl.Location = new System.Drawing.Point(140, 21);
            this.textBoxControllerUrl.Name = "textBoxControllerUrl";
            this.textBoxControllerUrl.PlaceholderText = "https://controller.gateway.example";
            this.textBoxControllerUrl.Size = new System.Drawing.Size(337, 23);
            this.textBoxControllerUrl.TabIndex = 0;
            this.textBoxControllerUrl.Text = "https://controller.gateway.example";
            // 
            // labelLoginControllerUrl
            // 
            this.labelLoginControllerUrl.AutoSize = true;
            this.labelLoginControllerUrl.Location = new System.Drawing.Point(17, 24);
            this.labelLoginControllerUrl.Name = "labelLoginControllerUrl";
            this.labelLoginControllerUrl.Size = new System.Drawing.Size(87, 15);
            this.labelLoginControllerUrl.TabIndex = 23;
            this.labelLoginControllerUrl.Text = "Controller URL:";
            // 
            // textBoxPassword
            // 
            this.textBoxPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxPassword.Location = new System.Drawing.Point(140, 79);
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.PasswordChar = '*';
            this.textBoxPassword.PlaceholderText = "Your password";
            this.textBoxPassword.Size = new System.Drawing.Size(337, 23);
            this.textBoxPassword.TabIndex = 2;
            this.textBoxPassword.TextChanged += new System.EventHandler(this.textBoxPassword_TextChanged);
            // 
            // labelAccessToken
            // 
            this.labelAccessToken.AutoSize = true;
            this.labelAccessToken.Location = new System.Drawing.Point(17, 82);
            this.labelAccessToken.Name = "labelAccessToken";
            this.labelAccessToken.Size = new System.Drawing.Size(60, 15);
            this.labelAccessToken.TabIndex = 22;
            this.labelAccessToken.Text = "Password:";
            // 
            // textBoxUsername
            // 
            this.textBoxUsername.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxUsername.Location = new System.Drawing.Point(140, 50);
            this.textBoxUsername.Name = "textBoxUsername";
            this.textBoxUsername.PlaceholderText = "Your username at my.account.example";
            this.textBoxUsername.Size = new System.Drawing.Size(337, 23);
            this.textBoxUsername.TabIndex = 1;
            this.textBoxUsername.TextChanged += new System.EventHandler(this.textBoxUsername_TextChanged);
            // 
            // labelUsername
            // 
            this.labelUsername.AutoSize = true;
            this.labelUsername.Location = new System.Drawing.Point(17, 53);
            this.labelUsername.Name = "labelUsername";
            this.labelUsername.Size = new System.Drawing.Size(63, 15);
            this.labelUsername.TabIndex = 21;
            this.labelUsername.Text = "Username:";
            // 
            // organizationPanel
            // 
            this.organizationPanel.Controls.Add(this.listViewOrganizations);
            this.organizationPanel.Controls.Add(this.labelOrganization);
            this.organizationPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.organizationPanel.Location = new System.Drawing.Point(0, 0);
            this.organizationPanel.Name = "organizationPanel";
            this.organizationPanel.Size = new System.Drawing.Size(528, 246);
            this.organizationPanel.TabIndex = 24;
            // 
            // listViewOrganizations
            // 
            this.listViewOrganizations.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewOrganizations.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderId,
            this.columnHeaderCompany,
            this.columnHeaderAddress});
            this.listViewOrganizations.FullRowSelect = true;
            this.listViewOrganizations.Location = new System.Drawing.Point(12, 33);
            this.listViewOrganizations.MultiSelect = false;
            this.listViewOrganizations.Name = "listViewOrganizations";
            this.listViewOrganizations.Size = new System.Drawing.Size(506, 197);
            this.listViewOrganizations.TabIndex = 14;
            this.listViewOrganizations.UseCompatibleStateImageBehavior = false;
            this.listViewOrganizations.View = System.Windows.Forms.View.Details;
            this.listViewOrganizations.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.listViewOrganizations_ItemSelectionChanged);
            this.listViewOrganizations.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listViewOrganizations_MouseDoubleClick);
            // 
            // columnHeaderId
            // 
            this.columnHeaderId.Text = "Id";
            this.columnHeaderId.Width = 0;
            // 
            // columnHeaderCompany
            // 
            this.columnHeaderCompany.Text = "Company";
            this.columnHeaderCompany.Width = 250;
            // 
            // columnHeaderAddress
            // 
            this.columnHeaderAddress.Text = "Address";
            this.columnHeaderAddress.Width = 250;
            // 
            // labelOrganization
            // 
            this.labelOrganization.AutoSize = true;
            this.labelOrganization.Location = new System.Drawing.Point(14, 14);
            this.labelOrganization.Name = "labelOrganization";
            this.labelOrganization.Size = new System.Drawing.Size(123, 15);
            this.labelOrganization.TabIndex = 15;
            this.labelOrganization.Text = "Select an organization";
            // 
            // gatewayPanel
            // 
            this.gatewayPanel.Controls.Add(this.listViewGateways);
            this.gatewayPanel.Controls.Add(this.labelGateway);
            this.gatewayPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gatewayPanel.Location = new System.Drawing.Point(0, 0);
            this.gatewayPanel.Name = "gatewayPanel";
            this.gatewayPanel.Size = new System.Drawing.Size(528, 246);
            this.gatewayPanel.TabIndex = 16;
            // 
            // listViewGateways
            // 
            this.listViewGateways.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewGateways.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderName,
            this.columnHeaderCommonName});
            this.listViewGateways.FullRowSelect = true;
            this.listViewGateways.Location = new System.Drawing.Point(12, 32);
            this.listViewGateways.Name = "listViewGateways";
            this.listViewGateways.Size = new System.Drawing.Size(504, 198);
            this.listViewGateways.TabIndex = 20;
            this.listViewGateways.UseCompatibleStateImageBehavior = false;
            this.listViewGateways.View = System.Windows.Forms.View.Details;
            this.listViewGateways.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.listViewGateways_ItemSelectionChanged);
            this.listViewGateways.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listViewGateways_MouseDoubleClick);
            // 
            // columnHeaderName
            // 
            this.columnHeaderName.Text = "Name";
            this.columnHeaderName.Width = 200;
            // 
            // columnHeaderCommonName
            // 
            this.columnHeaderCommonName.Text = "Common name";
            this.columnHeaderCommonName.Width = 300;
            // 
            // labelGateway
            // 
            this.labelGateway.AutoSize = true;
            this.labelGateway.Location = new System.Drawing.Point(14, 13);
            this.labelGateway.Name = "labelGateway";
            this.labelGateway.Size = new System.Drawing.Size(94, 15);
            this.labelGateway.TabIndex = 19;
            this.labelGateway.Text = "Select a gateway";
            // 
            // GatewaySetupForm
            // 
            this.AcceptButton = this.buttonNext;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(528, 286);
            this.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.Controls.Add(this.loginPanel);
            this.Controls.Add(this.organizationPanel);
            this.Controls.Add(this.gatewayPanel);
            this.Controls.Add(this.buttonsPanel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GatewaySetupForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "SimplexGate Gateway Setup";
            this.Load += new System.EventHandler(this.GatewaySetupForm_Load);
            this.buttonsPanel.ResumeLayout(false);
            this.loginPanel.ResumeLayout(false);
            this.loginPanel.PerformLayout();
            this.organizationPanel.ResumeLayout(false);
            this.organizationPanel.PerformLayout();
            this.gatewayPanel.ResumeLayout(false);
            this.gatewayPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private Panel buttonsPanel;
        private Button buttonNext;
        private Button buttonBack;
        private Panel loginPanel;
        private TextBox textBoxControllerUrl;
        private Label labelLoginControllerUrl;
        private TextBox textBoxPassword;
        private Label labelAccessToken;
        private TextBox textBoxUsername;
        private Label labelUsername;
        private Panel organizationPanel;
        private ListView listViewOrganizations;
        private ColumnHeader columnHeaderId;
        private ColumnHeader columnHeaderCompany;
        private ColumnHeader columnHeaderAddress;
        private Label labelOrganization;
        private Panel gatewayPanel;
        private ListView listViewGateways;
        private ColumnHeader columnHeaderName;
        private Label labelGateway;
        private ImageList imageList;
        private ColumnHeader columnHeaderCommonName;
        private Button buttonPasswordShowHide;
    }
}
