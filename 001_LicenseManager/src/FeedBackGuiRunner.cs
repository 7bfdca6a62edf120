/*
 * Carries license-check state for a feedback dialog. Constructors and setters store the product,
 * the controller and the license flags. RunFormFeaturesMessage shows a modal feature message form
 * built from the feature name and its display name.
 */
using System;



namespace LicenseManager
{
    public class FeedBackGUIRunner
    {
        private bool m_is_admin;
        private int m_roam_max;
        private bool m_is_server_license;
        private bool m_is_local_machine;
        private string m_orig_product_name;
        private string m_product_name;
        private string m_product_ver;
        private bool m_result;
        private bool m_showedNotThisHost;
        /// <summary>
        /// Starts as an empty string, so the form receives empty names when no feature was set.
        /// </summary>
        private string m_feature_name = string.Empty;
        private string m_feature_disp_name = string.Empty;
        private string m_sn = string.Empty;
        RLMLicenseController m_license_controller;
        private int m_roamingDays;

        /// <summary>
        /// Callback signatures for dialog events; CheckLicenseAgain hands its outcome back through
        /// the out parameter.
        /// </summary>
        public delegate void CheckLicenseAgain(object sender, EventArgs e, out bool result, bool check_again);
        public delegate void EnteredSN(object sender, EventArgs e, string sn);
        public delegate void NotThisHostShowed(object sender, EventArgs e, bool not_host_showed);


        /// <summary>
        /// Only this constructor stores the product, version and result, and it resets the
        /// not-this-host flag explicitly. The other constructors leave those fields at their
        /// defaults: null, false or zero.
        /// </summary>
        public FeedBackGUIRunner(string product_name, string product_ver, RLMLicenseController license_controller, bool result)
        {
            m_product_name = product_name;
            m_product_ver = product_ver;
            m_license_controller = license_controller;
            m_result = result;
            m_showedNotThisHost = false;
        }

        public FeedBackGUIRunner(RLMLicenseController license_controller)
        {
            this.m_license_controller = license_controller;
        }

        public FeedBackGUIRunner()
        {
        }

        /// <summary>
        /// Several settings are write-only. Callers can set them, but only this class can read the
        /// stored values.
        /// </summary>
        public int RoamMax
        {
            set { m_roam_max = value; }
        }

        public string FeatureName
        {
            get { return m_feature_name; }
            set { m_feature_name = value; }
        }

        public string FeatureDispName
        {
            get { return m_feature_disp_name; }
            set { m_feature_disp_name = value; }
        }

        public bool IsServerLicense
        {
            set { m_is_server_license = value; }
        }

        public bool NotThisHostShowedMessage
        {
            set { m_showedNotThisHost = value; }
        }

        public bool IsAdmin
        {
            set { m_is_admin = value; }
        }

        public bool IsLocalMachine
        {
            set { m_is_local_machine = value;  }
        }

        public string OrigProductName
        {
            get { return m_orig_product_name; }
            set { m_orig_product_name = value;  }
        }

        public int RoamingDays
        {
            get {return m_roamingDays;}
        }


       /// <summary>
       /// ShowDialog blocks until the user closes the form, and the form is then disposed. The form
       /// receives only the two feature names.
       /// </summary>
       public void RunFormFeaturesMessage()
       {
          FormFeaturesMessages form = new FormFeaturesMessages();
          form.FeatureName = this.FeatureName;
          form.FeatureDispName = this.FeatureDispName;
          form.ShowDialog();
          form.Dispose();
        }

    }
}
