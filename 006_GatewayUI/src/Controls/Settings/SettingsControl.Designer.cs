namespace GatewayUI.Controls.Settings;

partial class SettingsControl
{
    private System.ComponentModel.IContainer components = null;
    private TabControl tabControl;
    private TabPage tabPageGatewaySetup;
    private Label labelServiceApiPort;
    private NumericUpDown numericUpDownServicePort;
    private Label labelProxyPort;
    private NumericUpDown numericUpDownTraefikHttpsPort;
    private ErrorProvider errorProvider;
    private Button buttonAccessTokenShowHide;
    private ImageList imageList;
    private TabPage tabPageWireguard;
    private Button buttonInstallWireguard;
    private Button buttonUninstallWireguard;
    private Label labelWireguardInstalledValue;
    private Label labelWireguardInstalled;
    private Controls.GatewaySetup.GatewaySetupControl gatewaySetupControl;
    private TabPage tabPageSettings;
    private Label label1;
    private NumericUpDown numericUpDownTraefikApiPort;
    private Label label2;
    private NumericUpDown numericUpDownTraefikHttpPort;
    private CheckBox checkBoxEnableAccessLog;
    private Label labelEnableAccessLog;
    private ComboBox comboBoxTraefikLogLevel;
    private Label labelTraefikLogLevel;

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

    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsControl));
        tabControl = new TabControl();
        tabPageGatewaySetup = new TabPage();
        gatewaySetupControl = new GatewaySetup.GatewaySetupControl();
        tabPageSettings = new TabPage();
        comboBoxTraefikLogLevel = new ComboBox();
        labelTraefikLogLevel = new Label();
        checkBoxEnableAccessLog = new CheckBox();
        labelEnableAccessLog = new Label();
        label2 = new Label();
        numericUpDownTraefikHttpPort = new NumericUpDown();
        label1 = new Label();
        numericUpDownTraefikApiPort = new NumericUpDown();
        labelServiceApiPort = new Label();
        numericUpDownServicePort = new NumericUpDown();
        labelProxyPort = new Label();
        numericUpDownTraefikHttpsPort = new NumericUpDown();
        tabPageWireguard = new TabPage();
        labelWireguardInstalledValue = new Label();
        labelWireguardInstalled = new Label();
        buttonUninstallWireguard = new Button();
        buttonInstallWireguard = new Button();
        imageList = new ImageList(components);
        errorProvider = new ErrorProvider(components);
        tabControl.SuspendLayout();
        tabPageGatewaySetup.SuspendLayout();
        tabPageSettings.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)numericUpDownTraefikHttpPort).BeginInit();
        ((System.ComponentModel.ISupportInitialize)numericUpDownTraefikApiPort).BeginInit();
        ((System.ComponentModel.ISupportInitialize)numericUpDownServicePort).BeginInit();
        ((System.ComponentModel.ISupportInitialize)numericUpDownTraefikHttpsPort).BeginInit();
        tabPageWireguard.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)errorProvider).BeginInit();
        SuspendLayout();
        // 
        // tabControl
        // 
        tabControl.Controls.Add(tabPageGatewaySetup);
        tabControl.Controls.Add(tabPageSettings);
        tabControl.Controls.Add(tabPageWireguard);
        tabControl.Dock = DockStyle.Fill;
        tabControl.Location = new Point(0, 0);
        tabControl.Name = "tabControl";
        tabControl.SelectedIndex = 0;
        tabControl.Size = new Size(698, 307);
        tabControl.TabIndex = 1;
        tabControl.SelectedIndexChanged += tabControl_TabIndexChanged;
        // 
        // tabPageGatewaySetup
        // 
        tabPageGatewaySetup.Controls.Add(gatewaySetupControl);
        tabPageGatewaySetup.Location = new Point(4, 24);
        tabPageGatewaySetup.Name = "tabPageGatewaySetup";
        tabPageGatewaySetup.Padding = new Padding(3);
        tabPageGatewaySetup.Size = new Size(690, 279);
        tabPageGatewaySetup.TabIndex = 0;
        tabPageGatewaySetup.Text = "Gateway Setup";
        tabPageGatewaySetup.UseVisualStyleBackColor = true;
        // 
        // gatewaySetupControl
        // 
        gatewaySetupControl.ApiKey = "";
        gatewaySetupControl.ControllerUrl = "";
        gatewaySetupControl.Dock = DockStyle.Fill;
        gatewaySetupControl.Location = new Point(3, 3);
        gatewaySetupControl.Name = "gatewaySetupControl";
        gatewaySetupControl.Size = new Size(684, 273);
        gatewaySetupControl.TabIndex = 7;
        // 
        // tabPageSettings
        // 
        tabPageSettings.Controls.Add(comboBoxTraefikLogLevel);
        tabPageSettings.Controls.Add(labelTraefikLogLevel);
        tabPageSettings.Controls.Add(checkBoxEnableAccessLog);
        tabPageSettings.Controls.Add(labelEnableAccessLog);
        tabPageSettings.Controls.Add(label2);
        tabPageSettings.Controls.Add(numericUpDownTraefikHttpPort);
        tabPageSettings.Controls.Add(label1);
        tabPageSettings.Controls.Add(numericUpDownTraefikApiPort);
        tabPageSettings.Controls.Add(labelServiceApiPort);
        tabPageSettings.Controls.Add(numericUpDownServicePort);
        tabPageSettings.Controls.Add(labelProxyPort);
        tabPageSettings.Controls.Add(numericUpDownTraefikHttpsPort);
        tabPageSettings.Location = new Point(4, 24);
        tabPageSettings.Name = "tabPageSettings";
        tabPageSettings.Padding = new Padding(3);
        tabPageSettings.Size = new Size(690, 279);
        tabPageSettings.TabIndex = 2;
        tabPageSettings.Text = "Settings";
        tabPageSettings.UseVisualStyleBackColor = true;
        // 
        // comboBoxTraefikLogLevel
        // 
        comboBoxTraefikLogLevel.DropDownStyle = ComboBoxStyle.DropDownList;
        comboBoxTraefikLogLevel.FormattingEnabled = true;
        comboBoxTraefikLogLevel.Items.AddRange(new object[] { "PANIC", "FATAL", "ERROR", "WARN", "INFO", "DEBUG", "TRACE" });
        comboBoxTraefikLogLevel.Location = new Point(211, 115);
        comboBoxTraefikLogLevel.Name = "comboBoxTraefikLogLevel";
        comboBoxTraefikLogLevel.Size = new Size(65, 23);
        comboBoxTraefikLogLevel.TabIndex = 14;
        // 
        // labelTraefikLogLevel
        // 
        labelTraefikLogLevel.AutoSize = true;
        labelTraefikLogLevel.Location = new Point(28, 118);
        labelTraefikLogLevel.Name = "labelTraefikLogLevel";
        labelTraefikLogLevel.Size = new Size(92, 15);
        labelTraefikLogLevel.TabIndex = 13;
        labelTraefikLogLevel.Text = "Proxy Log Level:";
        // 
        // checkBoxEnableAccessLog
        // 
        checkBoxEnableAccessLog.AutoSize = true;
        checkBoxEnableAccessLog.Location = new Point(211, 148);
        checkBoxEnableAccessLog.Name = "checkBoxEnableAccessLog";
        checkBoxEnableAccessLog.Size = new Size(15, 14);
        checkBoxEnableAccessLog.TabIndex = 11;
        checkBoxEnableAccessLog.UseVisualStyleBackColor = true;
        // 
        // labelEnableAccessLog
        // 
        labelEnableAccessLog.AutoSize = true;
        labelEnableAccessLog.Location = new Point(28, 147);
        labelEnableAccessLog.Name = "labelEnableAccessLog";
        labelEnableAccessLog.Size = new Size(107, 15);
        labelEnableAccessLog.TabIndex = 10;
        labelEnableAccessLog.Text = "Enable Access Log:";
        // 
        // label2
        // 
        label2.AutoSize = true;
        label2.Location = new Point(28, 31);
        label2.Name = "label2";
        label2.Size = new Size(97, 15);
        label2.TabIndex = 9;
        label2.Text = "Proxy HTTP Port:";
        // 
        // numericUpDownTraefikHttpPort
        // 
        numericUpDownTraefikHttpPort.Location = new Point(211, 29);
        numericUpDownTraefikHttpPort.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
        numericUpDownTraefikHttpPort.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
        numericUpDownTraefikHttpPort.Name = "numericUpDownTraefikHttpPort";
        numericUpDownTraefikHttpPort.Size = new Size(65, 23);
        numericUpDownTraefikHttpPort.TabIndex = 8;
        numericUpDownTraefikHttpPort.Value = new decimal(new int[] { 5080, 0, 0, 0 });
        // 
        // label1
        // 
        label1.AutoSize = true;
        label1.Location = new Point(28, 89);
        label1.Name = "label1";
        label1.Size = new Size(85, 15);
        label1.TabIndex = 7;
        label1.Text = "Proxy API Port:";
        // 
        // numericUpDownTraefikApiPort
        // 
        numericUpDownTraefikApiPort.Location = new Point(211, 87);
        numericUpDownTraefikApiPort.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
        numericUpDownTraefikApiPort.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
        numericUpDownTraefikApiPort.Name = "numericUpDownTraefikApiPort";
        numericUpDownTraefikApiPort.Size = new Size(65, 23);
        numericUpDownTraefikApiPort.TabIndex = 6;
        numericUpDownTraefikApiPort.Value = new decimal(new int[] { 5900, 0, 0, 0 });
        // 
        // labelServiceApiPort
        // 
        labelServiceApiPort.AutoSize = true;
        labelServiceApiPort.Location = new Point(28, 183);
        labelServiceApiPort.Name = "labelServiceApiPort";
        labelServiceApiPort.Size = new Size(93, 15);
        labelServiceApiPort.TabIndex = 5;
        labelServiceApiPort.Text = "Service API Port:";
        // 
        // numericUpDownServicePort
        // 
        numericUpDownServicePort.Location = new Point(211, 181);
        numericUpDownServicePort.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
        numericUpDownServicePort.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
        numericUpDownServicePort.Name = "numericUpDownServicePort";
        numericUpDownServicePort.Size = new Size(65, 23);
        numericUpDownServicePort.TabIndex = 4;
        numericUpDownServicePort.Value = new decimal(new int[] { 5088, 0, 0, 0 });
        // 
        // labelProxyPort
        // 
        labelProxyPort.AutoSize = true;
        labelProxyPort.Location = new Point(28, 60);
        labelProxyPort.Name = "labelProxyPort";
        labelProxyPort.Size = new Size(103, 15);
        labelProxyPort.TabIndex = 3;
        labelProxyPort.Text = "Proxy HTTPS Port:";
        // 
        // numericUpDownTraefikHttpsPort
        // 
        numericUpDownTraefikHttpsPort.Location = new Point(211, 58);
        numericUpDownTraefikHttpsPort.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
        numericUpDownTraefikHttpsPort.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
        numericUpDownTraefikHttpsPort.Name = "numericUpDownTraefikHttpsPort";
        numericUpDownTraefikHttpsPort.Size = new Size(65, 23);
        numericUpDownTraefikHttpsPort.TabIndex = 0;
        numericUpDownTraefikHttpsPort.Value = new decimal(new int[] { 5443, 0, 0, 0 });
        // 
        // tabPageWireguard
        // 
        tabPageWireguard.Controls.Add(labelWireguardInstalledValue);
        tabPageWireguard.Controls.Add(labelWireguardInstalled);
        tabPageWireguard.Controls.Add(buttonUninstallWireguard);
        tabPageWireguard.Controls.Add(buttonInstallWireguard);
        tabPageWireguard.Location = new Point(4, 24);
        tabPageWireguard.Name = "tabPageWireguard";
        tabPageWireguard.Padding = new Padding(3);
        tabPageWireguard.Size = new Size(690, 279);
        tabPageWireguard.TabIndex = 1;
        tabPageWireguard.Text = "Wireguard";
        tabPageWireguard.UseVisualStyleBackColor = true;
        // 
        // labelWireguardInstalledValue
        // 
        labelWireguardInstalledValue.AutoSize = true;
        labelWireguardInstalledValue.Location = new Point(146, 31);
        labelWireguardInstalledValue.Name = "labelWireguardInstalledValue";
        labelWireguardInstalledValue.Size = new Size(23, 15);
        labelWireguardInstalledValue.TabIndex = 3;
        labelWireguardInstalledValue.Text = "No";
        // 
        // labelWireguardInstalled
        // 
        labelWireguardInstalled.AutoSize = true;
        labelWireguardInstalled.Location = new Point(28, 31);
        labelWireguardInstalled.Name = "labelWireguardInstalled";
        labelWireguardInstalled.Size = new Size(112, 15);
        labelWireguardInstalled.TabIndex = 2;
        labelWireguardInstalled.Text = "Wireguard installed:";
        // 
        // buttonUninstallWireguard
        // 
        buttonUninstallWireguard.Location = new Point(154, 61);
        buttonUninstallWireguard.Name = "buttonUninstallWireguard";
        buttonUninstallWireguard.Size = new Size(120, 23);
        buttonUninstallWireguard.TabIndex = 1;
        buttonUninstallWireguard.Text = "Uninstall Wireguard";
        buttonUninstallWireguard.UseVisualStyleBackColor = true;
        buttonUninstallWireguard.Click += buttonUninstallWireguard_Click;
        // 
        // buttonInstallWireguard
        // 
        buttonInstallWireguard.Location = new Point(28, 61);
        buttonInstallWireguard.Name = "buttonInstallWireguard";
        buttonInstallWireguard.Size = new Size(120, 23);
        buttonInstallWireguard.TabIndex = 0;
        buttonInstallWireguard.Text = "Install Wireguard";
        buttonInstallWireguard.UseVisualStyleBackColor = true;
        buttonInstallWireguard.Click += buttonInstallWireguard_Click;
        // 
        // imageList
        // 
        imageList.ColorDepth = ColorDepth.Depth32Bit;
        imageList.ImageStream = (ImageListStreamer)resources.GetObject("imageList.ImageStream");
        imageList.TransparentColor = Color.Transparent;
        imageList.Images.SetKeyName(0, "eye-outline-custom.png");
        imageList.Images.SetKeyName(1, "eye-off-outline-custom.png");
        imageList.Images.SetKeyName(2, "magnify.png");
        // 
        // errorProvider
        // 
        errorProvider.ContainerControl = this;
        // 
        // SettingsControl
        // 
        AutoScaleDimensions = new SizeF(7F, 15F);
        AutoScaleMode = AutoScaleMode.Font;
        Font = new Font("Segoe UI", 9F);
        Controls.Add(tabControl);
        Name = "SettingsControl";
        Size = new Size(698, 307);
        Load += SettingsControl_Load;
        tabControl.ResumeLayout(false);
        tabPageGatewaySetup.ResumeLayout(false);
        tabPageSettings.ResumeLayout(false);
        tabPageSettings.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)numericUpDownTraefikHttpPort).EndInit();
        ((System.ComponentModel.ISupportInitialize)numericUpDownTraefikApiPort).EndInit();
        ((System.ComponentModel.ISupportInitialize)numericUpDownServicePort).EndInit();
        ((System.ComponentModel.ISupportInitialize)numericUpDownTraefikHttpsPort).EndInit();
        tabPageWireguard.ResumeLayout(false);
        tabPageWireguard.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)errorProvider).EndInit();
        ResumeLayout(false);
    }

    #endregion
}
