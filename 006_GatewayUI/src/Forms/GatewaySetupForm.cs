/*
 * Runs a three-step wizard: sign in to a controller, pick an organization, then pick a gateway,
 * and hands that gateway's common name and API key back to the caller with DialogResult.OK. The
 * three step panels fill the same area, and SetCurrentPanel brings the active one to the front and
 * records it in _currentPanel. Next drives the flow: Login creates the client and loads user
 * details, and ShowGateways and SetupGateway reuse that client, so the steps must run in this
 * order. Back only changes the visible panel and keeps the data already loaded.
 */
using System.ComponentModel;

using GatewayUI.Helpers;

using Solterix.SimplexGate.Clients.ControllerService;

namespace GatewayUI.Forms;

/// <summary>
/// The gateway setup form
/// </summary>
public partial class GatewaySetupForm: Form
{
    /// <summary>
    /// The step panel now in front. It stays null until Load, and while null RefreshButtons leaves
    /// Next as it is.
    /// </summary>
    private Panel? _currentPanel = null;

    /// <summary>
    /// Login creates this from the entered URL and credentials, and the later steps reuse it. Their
    /// null-forgiving uses rely on Login having succeeded first.
    /// </summary>
    private IControllerServiceClient? _client = null;
    private UserDetails? _userDetails = null;

    /// <summary>
    /// Stays empty until SetupGateway succeeds, and the caller reads it after the dialog returns
    /// OK.
    /// </summary>
    private string _apiKey = string.Empty;

    /// <summary>
    /// Gets or sets the controller url
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public string ControllerUrl
    {
        get => textBoxControllerUrl.Text.Trim();
        // A null value is stored as an empty string, and the getter trims again whatever the user
        // typed.
        set => textBoxControllerUrl.Text = value?.Trim()??string.Empty;
    }

    /// <summary>
    /// Gets or sets the gateway api key
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public string ApiKey
    {
        get => _apiKey;
        set => _apiKey = value;
    }

    private string Username => textBoxUsername.Text.Trim();
    /// <summary>
    /// Not trimmed, so spaces count as password characters, and a password of only spaces still
    /// enables Next.
    /// </summary>
    private string Password => textBoxPassword.Text;

    /// <summary>
    /// Gets or sets the common name
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public string CommonName { get; set; } = string.Empty;

    /// <summary>
    /// Initializes a new instance of the <see cref="GatewaySetupForm"/> class
    /// </summary>
    public GatewaySetupForm()
    {
        InitializeComponent();
    }

    private void GatewaySetupForm_Load(object sender, EventArgs e)
    {
        SetCurrentPanel(loginPanel);
    }

    private void buttonNext_Click(object sender, EventArgs e)
    {
        ShowNextPanel();
    }

    private void buttonBack_Click(object sender, EventArgs e)
    {
        ShowPreviousPanel();
    }

    private void SetCurrentPanel(Panel panel)
    {
        // Index 0 is the front of the z-order. Since the step panels all fill the same area, only
        // the front one is visible, and buttonsPanel stays docked at the bottom.
        Controls.SetChildIndex(panel, 0);

        _currentPanel = panel;

        RefreshButtons();
    }

    private void RefreshButtons()
    {
        // Back is hidden on the login step because there is no earlier step.
        buttonBack.Visible = _currentPanel == organizationPanel || _currentPanel == gatewayPanel;

        if (_currentPanel == loginPanel)
        {
            // For example, a username of "  " trims to empty and keeps Next disabled whatever the
            // password is.
            buttonNext.Enabled = (!string.IsNullOrEmpty(Username) && !string.IsNullOrEmpty(Password));
        }
        else if (_currentPanel == organizationPanel)
        {
            buttonNext.Enabled = listViewOrganizations.SelectedItems.Count > 0;
        }
        else if (_currentPanel == gatewayPanel)
        {
            buttonNext.Enabled = listViewGateways.SelectedItems.Count > 0;
        }
    }

    /// <summary>
    /// Is async void because it runs from a click handler. Each step catches its own exceptions and
    /// returns false, which keeps the current panel.
    /// </summary>
    private async void ShowNextPanel()
    {
        if (_currentPanel == loginPanel)
        {
            var result = await Login();

            if (result)
            {
                SetCurrentPanel(organizationPanel);

                // Focusing the list lets the keyboard pick a row, and Enter then triggers Next as
                // the form's AcceptButton.
                listViewOrganizations.Focus();
            }
        }
        else if (_currentPanel == organizationPanel)
        {
            var result = await ShowGateways();

            if (result)
            {
                SetCurrentPanel(gatewayPanel);

                listViewGateways.Focus();
            }
        }
        else if (_currentPanel == gatewayPanel)
        {
            var result = await SetupGateway();

            if (result)
            {
                // Setting the result before Close lets ShowDialog report OK to the caller.
                DialogResult = DialogResult.OK;
                Close();
            }
        }
    }

    private void ShowPreviousPanel()
    {
        if (_currentPanel == organizationPanel)
        {
            SetCurrentPanel(loginPanel);
        }
        else if (_currentPanel == gatewayPanel)
        {
            SetCurrentPanel(organizationPanel);
        }
    }

    private void textBoxUsername_TextChanged(object sender, EventArgs e)
    {
        RefreshButtons();
    }

    private void textBoxPassword_TextChanged(object sender, EventArgs e)
    {
        RefreshButtons();
    }

    private async Task<bool> Login()
    {
        try
        {
            // Disabled during the await so a second click or Enter can't start another login.
            buttonNext.Enabled = false;

            Cursor = Cursors.WaitCursor;

            // Each attempt replaces the previous client, including after going Back and changing
            // the credentials.
            _client = ControllerServiceClient.Create(ControllerUrl, Username, Password);

            // Resuming on the UI thread is needed because the following lines update the cursor
            // and the list view.
            var result = await _client.GetUserDetailsAsync().ConfigureAwait(true);

            _userDetails = result;

            Cursor = Cursors.Default;

            ShowOrganizations();


            return true;
        }
        catch (Exception ex)
        {
            Cursor = Cursors.Default;

            MsgBox.ShowError(ex);

            // Re-enabled so the user can correct the input and retry.
            buttonNext.Enabled = true;

            return false;
        }
    }

    private void buttonPasswordShowHide_Click(object sender, EventArgs e)
    {
        if(sender is Button button)
        {
            TogglePasswordChar(textBoxPassword, button);
        }
    }

    private void TogglePasswordChar(TextBox textBox, Button button)
    {
        if (textBox.PasswordChar == '*')
        {
            // '\0' shows the text in plain form, and image 1 switches the button icon to its other
            // state.
            textBox.PasswordChar = '\0';
            button.ImageIndex = 1;
        }
        else
        {
            textBox.PasswordChar = '*';
            button.ImageIndex = 0;
        }
    }

    private void ShowOrganizations()
    {
        // Rows are sorted by Company. The hidden Id column (width 0) keeps the id in the row
        // without showing it.
        var organizations = _userDetails!.Organizations.OrderBy(org => org.Company).ToArray();

        listViewOrganizations.Items.Clear();

        if(organizations.Length > 0)
        {
            foreach(var organization in organizations)
            {
                var lvi = new ListViewItem(
                    [
                        organization.Id,
                        organization.Company,
                        organization.Zip + " " + organization.City,
                    ]);

                // The Tag keeps the Organization object so ShowGateways can read its Id back from
                // the selection.
                lvi.Tag = organization;

                listViewOrganizations.Items.Add(lvi);
            }
        }
    }

    private void listViewOrganizations_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
    {
        RefreshButtons();
    }

    private void listViewOrganizations_MouseDoubleClick(object sender, MouseEventArgs e)
    {
        // Advances only when a row is selected and Next is enabled, and PerformClick runs the same
        // path as pressing Next.
        if (buttonNext.Enabled)
        {
            buttonNext.PerformClick();
        }
    }

    private async Task<bool> ShowGateways()
    {
        try
        {
            // Uses the first selected row. A Tag that isn't an Organization returns false before
            // any control is changed.
            var organization = listViewOrganizations.SelectedItems[0]?.Tag as Organization;

            if (organization is null)
            {
                return false;
            }

            buttonNext.Enabled = false;

            Cursor = Cursors.WaitCursor;

            // Gateways are sorted by name. The default await resumes on the UI context, which the
            // list updates below rely on.
            var gateways = (await _client!.GetRegisteredGatewaysAsync(organization.Id)).OrderBy(gw => gw.Name).ToArray();

            listViewGateways.Items.Clear();

            if(gateways.Length > 0)
            {
                foreach(var gateway in gateways)
                {
                    var lvi = new ListViewItem(
                        [
                            gateway.Name,
                            gateway.CommonName
                        ]);

                    lvi.Tag = gateway;

                    listViewGateways.Items.Add(lvi);
                }
            }

            Cursor = Cursors.Default;

            return true;
        }
        catch (Exception ex)
        {
            Cursor = Cursors.Default;

            MsgBox.ShowError(ex);

            buttonNext.Enabled = true;

            return false;
        }
    }

    private void listViewGateways_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
    {
        RefreshButtons();
    }

    private void listViewGateways_MouseDoubleClick(object sender, MouseEventArgs e)
    {
        if (buttonNext.Enabled)
        {
            buttonNext.PerformClick();
        }
    }

    private async Task<bool> SetupGateway()
    {
        try
        {
            var gateway = listViewGateways.SelectedItems[0]?.Tag as GatewayReference;

            if (gateway is null)
            {
                return false;
            }

            // Declining returns false before Next is disabled, so the user stays on the gateway
            // step and can choose again.
            var confirmation = MsgBox.Confirm($"Do you want to assign the selected gateway\r\n\r\nName: {gateway.Name}\r\nCommonName: {gateway.CommonName}\r\n\r\nto this setup now?", "Confirm");

            if (!confirmation)
            {
                return false;
            }

            buttonNext.Enabled = false;

            Cursor = Cursors.WaitCursor;

            // The results are stored only after this call succeeds, so a failure leaves CommonName
            // and ApiKey unchanged.
            var result = await _client!.SetupGatewayAsync(gateway.CommonName);

            CommonName = gateway.CommonName;
            ApiKey = result.ApiKey;

            Cursor = Cursors.Default;

            return true;
        }
        catch (Exception ex)
        {
            Cursor = Cursors.Default;

            MsgBox.ShowError(ex);

            buttonNext.Enabled = true;

            return false;
        }
    }
}
