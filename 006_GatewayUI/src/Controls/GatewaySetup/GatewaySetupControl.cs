/*
 * Shows one of two full-size panels depending on whether an API key is set. An empty key brings
 * the registration-required panel forward. A non-empty key brings the completed panel forward and
 * loads the gateway's name and common name from the controller service. Registration runs through
 * a modal GatewaySetupForm whose results are copied into this control's properties. The reset
 * button asks for confirmation and then reruns that same dialog. The API key box starts masked,
 * and a small button toggles the mask and its eye icon.
 */
using System.ComponentModel;
using GatewayUI.Forms;
using GatewayUI.Helpers;
using Solterix.SimplexGate.Clients.ControllerService;

namespace GatewayUI.Controls.GatewaySetup
{
    public class GatewaySetupControl : UserControl
    {
        /// <summary>
        /// Starts empty without running the setter, so no panel switch or fetch happens until
        /// ApiKey is assigned.
        /// </summary>
        private string _apiKey = string.Empty;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string ControllerUrl
        {
            get => textBoxControllerUrl.Text.Trim();
            // A null value is stored as an empty string, and surrounding spaces are dropped both
            // on set and on get.
            set => textBoxControllerUrl.Text = value?.Trim() ?? string.Empty;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string ApiKey
        {
            get => _apiKey;
            set
            {
                _apiKey = value;
                // Null and empty both count as unregistered, so clearing the key shows the
                // registration prompt again.
                if (string.IsNullOrEmpty(_apiKey))
                {
                    ShowRegistrationRequired();
                }
                else
                {
                    ShowRegistrationComplete();
                }
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string CommonName { get; set; } = string.Empty;

        public GatewaySetupControl()
        {
            InitializeComponent();
        }

        private void GatewaySetupControl_Load(object sender, EventArgs e)
        {
            labelRegistrationRequired.Text
                = "This SimplexGate Gateway was not registered, yet.\r\n\r\n"
                  + "You must register the gateway, to link a configuration to this gateway instance.";
        }

        private void ShowRegistrationRequired()
        {
            // Both panels dock to fill the control, so moving one to child index 0 (the top of the
            // z-order) hides the other.
            Controls.SetChildIndex(registrationRequiredPanel, 0);
        }

        private void buttonRegisterGateway_Click(object? sender, EventArgs e)
        {
            RegisterGateway();
        }

        /// <summary>
        /// Returns true only when the dialog ends with OK; cancelling leaves the current values
        /// untouched.
        /// </summary>
        public bool RegisterGateway()
        {
            using var setupForm = new GatewaySetupForm();

            if (setupForm.ShowDialog(this) == DialogResult.OK)
            {
                ControllerUrl = setupForm.ControllerUrl;
                CommonName = setupForm.CommonName;
                // ApiKey is assigned last because its setter starts the controller fetch, which
                // reads ControllerUrl and needs the new URL already in place.
                ApiKey = setupForm.ApiKey;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Being async void, this returns to the ApiKey setter at the first await, so the name
        /// boxes fill in later; failures are caught here and shown in a message box.
        /// </summary>
        private async void ShowRegistrationComplete()
        {
            try
            {
                Controls.SetChildIndex(registrationCompletedPanel, 0);
                textBoxApiKey.Text = ApiKey;

                Cursor = Cursors.WaitCursor;
                var controllerClient = ControllerServiceClient.Create(ControllerUrl, ApiKey);
                var gatewayInfo = await controllerClient.GetGatewayInfoAsync();
                textBoxGatewayName.Text = gatewayInfo.Name;
                textBoxGatewayCommonName.Text = gatewayInfo.CommonName;
                Cursor = Cursors.Default;
            }
            catch (Exception ex)
            {
                // Restores the cursor on failure too, since the success path's reset is skipped
                // when an exception is thrown.
                Cursor = Cursors.Default;
                MsgBox.ShowError(ex);
            }
        }

        private void buttonApiKeyShowHide_Click(object sender, EventArgs e)
        {
            if (sender is Button apiKeyShowHideButton)
            {
                TogglePasswordChar(textBoxApiKey, apiKeyShowHideButton);
            }
        }

        private void TogglePasswordChar(TextBox textBox, Button button)
        {
            // A masked box is unmasked and gets image 1 ("eye-off.png"); an unmasked box is masked
            // again and gets image 0 ("eye.png").
            if (textBox.PasswordChar == '*')
            {
                textBox.PasswordChar = '\0';
                button.ImageIndex = 1;
            }
            else
            {
                textBox.PasswordChar = '*';
                button.ImageIndex = 0;
            }
        }

        private void buttonResetSetup_Click(object sender, EventArgs e)
        {
            const string question = "Do you want to re-register this SimplexGate Gateway installation?";

            // The result of RegisterGateway is ignored, so a cancelled dialog keeps the existing
            // registration.
            if (MsgBox.Confirm(question, "Confirm"))
            {
                RegisterGateway();
            }
        }

        /// <summary>
        /// Owns imageList, and Dispose releases it through this container.
        /// </summary>
        private IContainer components;
        private ImageList imageList;
        private Button buttonApiKeyShowHide;
        private TextBox textBoxApiKey;
        private Label labelApiKey;
        private TextBox textBoxControllerUrl;
        private Label labelControllerUrl;
        private Button buttonResetSetup;
        private TextBox textBoxGatewayName;
        private Label labelGatewayName;
        private TextBox textBoxGatewayCommonName;
        private Label labelGatewayCommonName;
        private Panel registrationCompletedPanel;
        private Panel registrationRequiredPanel;
        private Button buttonRegisterGateway;
        private Label labelRegistrationRequired;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// registrationCompletedPanel is added before registrationRequiredPanel, so it sits at
        /// index 0 and shows until ApiKey is first set.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            var resources = new ComponentResourceManager(typeof(GatewaySetupControl));
            imageList = new ImageList(components);
            textBoxGatewayCommonName = new TextBox();
            labelGatewayCommonName = new Label();
            textBoxGatewayName = new TextBox();
            labelGatewayName = new Label();
            buttonResetSetup = new Button();
            textBoxControllerUrl = new TextBox();
            labelControllerUrl = new Label();
            buttonApiKeyShowHide = new Button();
            textBoxApiKey = new TextBox();
            labelApiKey = new Label();
            registrationCompletedPanel = new Panel();
            registrationRequiredPanel = new Panel();
            labelRegistrationRequired = new Label();
            buttonRegisterGateway = new Button();
            registrationCompletedPanel.SuspendLayout();
            registrationRequiredPanel.SuspendLayout();
            SuspendLayout();
            // 
            // imageList
            // 
            imageList.ColorDepth = ColorDepth.Depth32Bit;
            imageList.ImageStream = (ImageListStreamer)resources.GetObject("imageList.ImageStream");
            imageList.TransparentColor = Color.Transparent;
            imageList.Images.SetKeyName(0, "eye.png");
            imageList.Images.SetKeyName(1, "eye-off.png");
            // 
            // textBoxGatewayCommonName
            // 
            textBoxGatewayCommonName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            textBoxGatewayCommonName.Location = new Point(191, 118);
            textBoxGatewayCommonName.Name = "textBoxGatewayCommonName";
            textBoxGatewayCommonName.PlaceholderText = "n/a";
            textBoxGatewayCommonName.ReadOnly = true;
            textBoxGatewayCommonName.Size = new Size(397, 23);
            textBoxGatewayCommonName.TabIndex = 4;
            // 
            // labelGatewayCommonName
            // 
            labelGatewayCommonName.AutoSize = true;
            labelGatewayCommonName.Location = new Point(29, 121);
            labelGatewayCommonName.Name = "labelGatewayCommonName";
            labelGatewayCommonName.Size = new Size(144, 15);
            labelGatewayCommonName.TabIndex = 15;
            labelGatewayCommonName.Text = "Gateway Common Name:";
            // 
            // textBoxGatewayName
            // 
            textBoxGatewayName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            textBoxGatewayName.Location = new Point(191, 89);
            textBoxGatewayName.Name = "textBoxGatewayName";
            textBoxGatewayName.PlaceholderText = "n/a";
            textBoxGatewayName.ReadOnly = true;
            textBoxGatewayName.Size = new Size(397, 23);
            textBoxGatewayName.TabIndex = 3;
            // 
            // labelGatewayName
            // 
            labelGatewayName.AutoSize = true;
            labelGatewayName.Location = new Point(29, 92);
            labelGatewayName.Name = "labelGatewayName";
            labelGatewayName.Size = new Size(90, 15);
            labelGatewayName.TabIndex = 13;
            labelGatewayName.Text = "Gateway Name:";
            // 
            // buttonResetSetup
            // 
            buttonResetSetup.Location = new Point(190, 147);
            buttonResetSetup.Name = "buttonResetSetup";
            buttonResetSetup.Size = new Size(166, 23);
            buttonResetSetup.TabIndex = 5;
            buttonResetSetup.Text = "Reset gateway registration";
            buttonResetSetup.UseVisualStyleBackColor = true;
            buttonResetSetup.Click += buttonResetSetup_Click;
            // 
            // textBoxControllerUrl
            // 
            textBoxControllerUrl.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            textBoxControllerUrl.Location = new Point(190, 31);
            textBoxControllerUrl.Name = "textBoxControllerUrl";
            textBoxControllerUrl.PlaceholderText = "https://controller.example";
            textBoxControllerUrl.ReadOnly = true;
            textBoxControllerUrl.Size = new Size(398, 23);
            textBoxControllerUrl.TabIndex = 0;
            // 
            // labelControllerUrl
            // 
            labelControllerUrl.AutoSize = true;
            labelControllerUrl.Location = new Point(28, 34);
            labelControllerUrl.Name = "labelControllerUrl";
            labelControllerUrl.Size = new Size(87, 15);
            labelControllerUrl.TabIndex = 10;
            labelControllerUrl.Text = "Controller URL:";
            // 
            // buttonApiKeyShowHide
            // 
            buttonApiKeyShowHide.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            buttonApiKeyShowHide.FlatAppearance.BorderSize = 0;
            buttonApiKeyShowHide.FlatStyle = FlatStyle.Flat;
            buttonApiKeyShowHide.ForeColor = SystemColors.WindowText;
            buttonApiKeyShowHide.ImageIndex = 0;
            buttonApiKeyShowHide.ImageList = imageList;
            buttonApiKeyShowHide.Location = new Point(565, 61);
            buttonApiKeyShowHide.Name = "buttonApiKeyShowHide";
            buttonApiKeyShowHide.Size = new Size(21, 20);
            buttonApiKeyShowHide.TabIndex = 2;
            buttonApiKeyShowHide.UseVisualStyleBackColor = true;
            buttonApiKeyShowHide.Click += buttonApiKeyShowHide_Click;
            // 
            // textBoxApiKey
            // 
            textBoxApiKey.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            textBoxApiKey.Location = new Point(191, 60);
            textBoxApiKey.Name = "textBoxApiKey";
            textBoxApiKey.PasswordChar = '*';
            textBoxApiKey.PlaceholderText = "gwak-xxxxxxxxxxxxxxxxxxx";
            textBoxApiKey.ReadOnly = true;
            textBoxApiKey.Size = new Size(397, 23);
            textBoxApiKey.TabIndex = 1;
            // 
            // labelApiKey
            // 
            labelApiKey.AutoSize = true;
            labelApiKey.Location = new Point(29, 63);
            labelApiKey.Name = "labelApiKey";
            labelApiKey.Size = new Size(50, 15);
            labelApiKey.TabIndex = 7;
            labelApiKey.Text = "API Key:";
            // 
            // registrationCompletedPanel
            // 
            registrationCompletedPanel.Controls.Add(textBoxControllerUrl);
            registrationCompletedPanel.Controls.Add(buttonApiKeyShowHide);
            registrationCompletedPanel.Controls.Add(labelControllerUrl);
            registrationCompletedPanel.Controls.Add(textBoxGatewayCommonName);
            registrationCompletedPanel.Controls.Add(buttonResetSetup);
            registrationCompletedPanel.Controls.Add(labelGatewayCommonName);
            registrationCompletedPanel.Controls.Add(textBoxApiKey);
            registrationCompletedPanel.Controls.Add(textBoxGatewayName);
            registrationCompletedPanel.Controls.Add(labelGatewayName);
            registrationCompletedPanel.Controls.Add(labelApiKey);
            registrationCompletedPanel.Dock = DockStyle.Fill;
            registrationCompletedPanel.Location = new Point(0, 0);
            registrationCompletedPanel.Name = "registrationCompletedPanel";
            registrationCompletedPanel.Size = new Size(633, 278);
            registrationCompletedPanel.TabIndex = 16;
            // 
            // registrationRequiredPanel
            // 
            registrationRequiredPanel.Controls.Add(labelRegistrationRequired);
            registrationRequiredPanel.Controls.Add(buttonRegisterGateway);
            registrationRequiredPanel.Dock = DockStyle.Fill;
            registrationRequiredPanel.Location = new Point(0, 0);
            registrationRequiredPanel.Name = "registrationRequiredPanel";
            registrationRequiredPanel.Size = new Size(633, 278);
            registrationRequiredPanel.TabIndex = 16;
            // 
            // labelRegistrationRequired
            // 
            labelRegistrationRequired.AutoSize = true;
            labelRegistrationRequired.Location = new Point(28, 31);
            labelRegistrationRequired.Name = "labelRegistrationRequired";
            labelRegistrationRequired.Size = new Size(25, 15);
            labelRegistrationRequired.TabIndex = 7;
            labelRegistrationRequired.Text = "n/a";
            // 
            // buttonRegisterGateway
            // 
            buttonRegisterGateway.Location = new Point(28, 139);
            buttonRegisterGateway.Name = "buttonRegisterGateway";
            buttonRegisterGateway.Size = new Size(145, 23);
            buttonRegisterGateway.TabIndex = 6;
            buttonRegisterGateway.Text = "Register gateway";
            buttonRegisterGateway.UseVisualStyleBackColor = true;
            buttonRegisterGateway.Click += buttonRegisterGateway_Click;
            // 
            // GatewaySetupControl
            // 
            AutoScaleDimensions = new SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            Font = new Font("Segoe UI", 9F);
            Controls.Add(registrationCompletedPanel);
            Controls.Add(registrationRequiredPanel);
            Name = "GatewaySetupControl";
            Size = new Size(633, 278);
            Load += GatewaySetupControl_Load;
            registrationCompletedPanel.ResumeLayout(false);
            registrationCompletedPanel.PerformLayout();
            registrationRequiredPanel.ResumeLayout(false);
            registrationRequiredPanel.PerformLayout();
            ResumeLayout(false);
        }
    }
}
