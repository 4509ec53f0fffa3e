/*
 * Shows a message under the caller's title, with only an OK button and the information icon.
 */
using System.Windows.Forms;

namespace TelreRo.Common.Forms
{
    /// <summary>
    /// The application's information box.
    /// </summary>
    public class MessageBoxInformation
    {
        public static void Show(string message, string title)
        {
            MessageBox.Show(message, title, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
