/*
 * Static wrappers around MessageBox that show errors, information and yes/no questions with fixed
 * buttons and icons. The exception overload flattens an exception chain into a single message.
 */
namespace GatewayUI.Helpers;

public static class MsgBox
{
    /// <summary>
    /// A null title becomes the exception's type name, and inner messages are appended in chain
    /// order, so outer "A" with inner "B" shows "A - B".
    /// </summary>
    public static void ShowError(Exception exception, string? title = null)
    {
        if (title == null)
        {
            title = exception.GetType().Name;
        }
        
        var message = exception.Message;
        var e = exception.InnerException;
        while (e != null)
        {
            message += " - " + e.Message;
            e = e.InnerException;
        }
        ShowError(message.ToString(), title);
    }

    public static void ShowError(string message, string title = "Error")
    {
        MessageBox.Show(message, title, MessageBoxButtons.OK, MessageBoxIcon.Error);
    }

    public static void ShowInfo(string message, string title = "Information")
    {
        MessageBox.Show(message, title, MessageBoxButtons.OK, MessageBoxIcon.Information);
    }

    public static bool Confirm(string message, string title = "Confirm")
    {
        // Button2 (No) is the default, so pressing Enter answers No and returns false.
        var result = MessageBox.Show(message, title, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
        return result == DialogResult.Yes;
    }
}
