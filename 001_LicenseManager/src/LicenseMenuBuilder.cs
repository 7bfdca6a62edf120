/*
 * Builds a license drop-down menu once, then lets the caller show, hide or rebuild its entries.
 * Click actions come from a MenuHandlers bundle given at construction, so this class only wires
 * events and keeps the items in fields. GetMenu must run before RebuildAfterActivation, which
 * dereferences the cached top item, while UpdateVisibility does nothing until then.
 */
using System;
using System.Windows.Forms;

namespace LicenseManager
{
   /// Handles creation, visibility, and rebuild of the license menu.
   /// The parent form still owns the actual RLM logic via delegates.
   internal class LicenseMenuBuilder
   {
      /// <summary>
      /// Delegates are read when GetMenu attaches them, so handlers set after the first build are
      /// not picked up, and a null delegate adds no click action.
      /// </summary>
      private readonly MenuHandlers m_handlers;
      private ToolStripMenuItem m_licenseMenuItem = null;
      private ToolStripMenuItem m_licenseActivateMenuItem = null;
      private ToolStripMenuItem m_licenseShareMenuItem = null;
      private ToolStripMenuItem m_licenseManageMenuItem = null;
      private ToolStripMenuItem m_licenseReleaseMenuItem = null;
      private ToolStripMenuItem m_licensingHelpMenuItem = null;
      private ToolStripMenuItem m_checkinLicense = null;
      private ToolStripMenuItem m_checkoutLicense = null;

      internal sealed class MenuHandlers
      {
         public EventHandler Activate;
         public EventHandler Share;
         public EventHandler Manage;
         public EventHandler Release;
         public EventHandler Help;
         public EventHandler Checkin;
         public EventHandler Checkout;
      }

      /// <summary>
      /// Each flag drives one item: IsDemo shows Activate, IsDongle shows Share, IsTeamLicense
      /// shows Manage, and the Show flags drive their namesakes.
      /// </summary>
      internal struct MenuVisibility
      {
         public bool IsDemo;
         public bool IsDongle;
         public bool IsTeamLicense;
         public bool ShowRelease;
         public bool ShowCheckin;
         public bool ShowCheckout;
      }

      public LicenseMenuBuilder(MenuHandlers handlers)
      {
         m_handlers = handlers;
      }

      public bool HasMenu => m_licenseMenuItem != null;

      /// <summary>
      /// Later calls return the cached top item, so items are created and handlers attached only
      /// once. onBuilt runs only if every item was added without an exception.
      /// </summary>
      public ToolStripMenuItem GetMenu(Action onBuilt)
      {
         if (m_licenseMenuItem != null)
         {
            return m_licenseMenuItem;
         }

         // Stored before the try, so if building an item throws, the error is logged and this
         // partly filled menu is returned and cached for later calls.
         m_licenseMenuItem = new ToolStripMenuItem(AppStrings.appMsgLicenseMenuItem);

         try
         {
            m_licenseActivateMenuItem = new ToolStripMenuItem(AppStrings.appMsgLicenseActivateMenuItem);
            m_licenseActivateMenuItem.Click += m_handlers.Activate;
            m_licenseMenuItem.DropDownItems.Add(m_licenseActivateMenuItem);

            m_licenseShareMenuItem = new ToolStripMenuItem(AppStrings.appMsgLicenseShareMenuItem);
            m_licenseShareMenuItem.Click += m_handlers.Share;
            m_licenseMenuItem.DropDownItems.Add(m_licenseShareMenuItem);

            m_licenseManageMenuItem = new ToolStripMenuItem(Properties.Resources.ManageLicenses);
            m_licenseManageMenuItem.Click += m_handlers.Manage;
            m_licenseMenuItem.DropDownItems.Add(m_licenseManageMenuItem);

            m_licenseReleaseMenuItem = new ToolStripMenuItem(AppStrings.appMsgLicenseReleaseMenuItem);
            m_licenseReleaseMenuItem.Click += m_handlers.Release;
            m_licenseMenuItem.DropDownItems.Add(m_licenseReleaseMenuItem);

            m_licensingHelpMenuItem = new ToolStripMenuItem(AppStrings.appMsgLicensingHelpMenuItem);
            m_licensingHelpMenuItem.Click += m_handlers.Help;
            m_licenseMenuItem.DropDownItems.Add(m_licensingHelpMenuItem);

            // Passes the log path to Process.Start only when the file exists; otherwise the click
            // does nothing.
            var openLicenseLogMenuItem = new ToolStripMenuItem("Show license log file");
            openLicenseLogMenuItem.Click += (s, e) =>
            {
               if (System.IO.File.Exists(Utility.LogFilePath))
                  System.Diagnostics.Process.Start(Utility.LogFilePath);
            };
            m_licenseMenuItem.DropDownItems.Add(openLicenseLogMenuItem);

            m_checkinLicense = new ToolStripMenuItem(AppStrings.appMsgSetRoamingCheckinMenuItem);
            m_checkinLicense.Click += m_handlers.Checkin;
            m_licenseMenuItem.DropDownItems.Add(m_checkinLicense);
            m_checkoutLicense = new ToolStripMenuItem(AppStrings.appMsgSetRoamingMenuItem);
            m_checkoutLicense.Click += m_handlers.Checkout;
            m_licenseMenuItem.DropDownItems.Add(m_checkoutLicense);

            onBuilt?.Invoke();
         }
         catch (Exception ex)
         {
            EventLogger.LogErrorMessage(ex);
         }

         return m_licenseMenuItem;
      }

      /// <summary>
      /// The help and log items have no flag here and keep their current visibility.
      /// </summary>
      public void UpdateVisibility(MenuVisibility v)
      {
         if (m_licenseMenuItem == null) return;

         m_licenseActivateMenuItem.Visible = v.IsDemo;
         m_licenseShareMenuItem.Visible = v.IsDongle;
         m_licenseManageMenuItem.Visible = v.IsTeamLicense;
         m_licenseReleaseMenuItem.Visible = v.ShowRelease;
         m_checkinLicense.Visible = v.ShowCheckin;
         m_checkoutLicense.Visible = v.ShowCheckout;
      }

      /// <summary>
      /// Must follow GetMenu. Clearing leaves a new release item, if asked, plus the existing help
      /// item; includeRelease false gives a menu with help alone. The new release item is not
      /// stored in a field, so later UpdateVisibility calls change only detached items.
      /// </summary>
      public void RebuildAfterActivation(bool includeRelease)
      {
         m_licenseMenuItem.DropDownItems.Clear();

         var releaseItem = new ToolStripMenuItem(AppStrings.appMsgLicenseReleaseMenuItem);
         releaseItem.Click += m_handlers.Release;

         if (includeRelease)
            m_licenseMenuItem.DropDownItems.Add(releaseItem);

         m_licenseMenuItem.DropDownItems.Add(m_licensingHelpMenuItem);
      }
   }
}
