// Stand-in for the LORREVEX framework's controls, which can't be had: the plain Windows Forms
// controls, with the access settings kept as values.
using System.Windows.Forms;
using LORREVEX.Framework.Options;

namespace LORREVEX.Framework.Controls
{
    public class LORREVEXButton : Button
    {
        public TestMode AllowedTestMode { get; set; }
        public UserLevel AllowedUserLevel { get; set; }
        public TestMode TestMode { get; set; }
        public UserLevel UserLevel { get; set; }
    }

    public class LORREVEXTextBox : TextBox
    {
        public TestMode AllowedTestMode { get; set; }
        public UserLevel AllowedUserLevel { get; set; }
        public TestMode TestMode { get; set; }
        public UserLevel UserLevel { get; set; }
    }

    public class LORREVEXListBox : ListBox
    {
        public TestMode AllowedTestMode { get; set; }
        public UserLevel AllowedUserLevel { get; set; }
        public TestMode TestMode { get; set; }
        public UserLevel UserLevel { get; set; }
    }
}
