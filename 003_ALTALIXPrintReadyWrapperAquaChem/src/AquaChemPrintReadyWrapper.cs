/*
 * Gives a COM host an entry point that takes a project path, shows a modal form built from it,
 * disposes the form, and turns any exception into a message box rather than passing it back to the
 * caller.
 */
using System;
using System.Runtime.InteropServices;

namespace ALTALIX.PrintReadyWrapper.AquaChem
{
    [ComVisible(true)]
    [Guid("9424CB7F-DF05-4277-8B34-153DE47E8D43")]
    public interface IAquaChemPrintReadyWrapper
    {
        [DispId(1)]
        void ShowForm(string projectPath);
    }

    
    /// <summary>
    /// With ClassInterfaceType.None, COM clients see only the members of the interface above,
    /// reached by its DispId.
    /// </summary>
    [ComVisible(true)]
    [ProgId("PrintReadyWrapper.AquaChemPrintReadyWrapper")]
    [Guid("2D0A233F-6E2C-4C0C-ADC4-7BE1D34C04DE")]
    [ClassInterface(ClassInterfaceType.None)]
    public class AquaChemPrintReadyWrapper : IAquaChemPrintReadyWrapper
    {
        #region Class Member Declarations

        private string m_aquaChemProjectPath;
        

        #endregion

        
        #region Constructors

        public AquaChemPrintReadyWrapper()
        {
        }

        #endregion


        
        #region Public Methods

        public void ShowForm(string projectPath)
        {
            try
            {
                m_aquaChemProjectPath = projectPath;

                PrepareDataForm prepareDataForm =
                    new PrepareDataForm(m_aquaChemProjectPath);
                // ShowDialog blocks until the form closes, so Dispose runs only after the user is
                // done with it.
                prepareDataForm.ShowDialog();
                prepareDataForm.Dispose();
            }
            catch (Exception ex)
            {
                ExceptionMessageBox.Show(ex);
            }
        }
        #endregion
    }
}
