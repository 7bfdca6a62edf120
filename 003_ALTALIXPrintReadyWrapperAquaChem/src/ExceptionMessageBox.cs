using System;
using System.Windows.Forms;

namespace ALTALIX.PrintReadyWrapper.AquaChem
{
    /// <summary>
    /// Shows an exception to the user in an error message box.
    /// </summary>
    public static class ExceptionMessageBox
    {
        public static void Show(Exception ex)
        {
            MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
