/*
 * Shows the wizard page for an invalid server license, where the second button zips the license
 * files, saves them and, only if the save succeeds, runs the first button's action. The first
 * button is always visible, labelled as a back step, and its next step is a newly built server
 * activation page.
 */
using LicenseManager.UI.Wizard;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace LicenseManager.UI.Views
{
  public class InvalidServerLicenseView : InvalidLicenseView
  {
    private IContainer components;

    public InvalidServerLicenseView()
    {
    }

    public override string FirstButtonLabel
    {
      get
      {
        return "< Back";
      }
    }

    public override void PerformSecondButtonAction()
    {
      ZipLicenseFiles();
      // Only a successful save moves the wizard on; otherwise the page stays where it is.
      if (SaveLicenseFiles())
      {
        PerformFirstButtonAction();
      }
    }

    public override string Title
    {
      get
      {
        return "Contoso Team License Server";
      }
    }

    public override string Header
    {
      get
      {
        return "Contoso Team License Server";
      }
    }

    public override void UpdateControls()
    {
      this.UpdateErrorMessage();
      VisibleFirstButton(true);
    }

    public override LicenseWizardUserControl FirstButtonNextStep
    {
      get
      {
        try
        {
          // Builds a fresh activation page on every read; if construction throws, whatever step
          // was stored before is returned instead.
          m_FirstButtonNextStep = new ActivateServerLicenseView();
        }
        catch (Exception)
        {

        }

        return m_FirstButtonNextStep;
      }
      set
      {
        m_FirstButtonNextStep = value;
      }
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }
  }
}
