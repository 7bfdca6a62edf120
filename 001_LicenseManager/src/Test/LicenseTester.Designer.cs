using System;

namespace LicenseManager.Test
{
    /// <summary>
    /// Class to contain a test description and the result of that test
    /// </summary>
    public class LicenseTest
    {
        #region Properties

        /// <summary>
        /// A title for the test
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// The result of the test
        /// </summary>
        public TestResult Result { get; set; }

        /// <summary>
        /// A message to go along with the result that is contextual to the test.
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// An action method that actually executes the test and sets the 
        /// Results and Message accordingly.
        /// </summary>
        public Action<LicenseTest> Action { get; set; }

        /// <summary>
        /// A helper object that holds strings and images to describe the test.
        /// </summary>
        public TestHelp Help { get; set; }

        #endregion
    }

    public class TestHelp
    {
        #region Properties
        public string[] HelpText { get; set; }

        public System.Drawing.Image[] HelpImages { get; set; }
        #endregion
    }
}
