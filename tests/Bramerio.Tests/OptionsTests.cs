/*
 * Checks two things: that the options dialog writes its general page (supply count and language)
 * and each supply page back to the options file, and that the language chosen in the options sets
 * the supply cards' tab texts. Both tests save the thread's UI culture and set it back afterwards,
 * because starting the program on a language setting can change it.
 */
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using LORREVEX.Forms;
using LORREVEX.Options;
using Xunit;

namespace Bramerio.Tests
{
    public class OptionsTests
    {
        [Fact]
        public void OkWritesTheGeneralAndTheSupplyPagesToTheOptionsFileForTheNextStart()
        {
            TestProgram program = TestProgram.Start();
            // The dialog works on the running window and its options file, and it is disposed
            // before the file is read back.
            using (var optionsDialog = new BramerioOptionsDialog(program.Window, program.OptionsFile))
            {
                optionsDialog.Show();
                var general = TestProgram.Field<PowerSupplyOptionsControlBase>(optionsDialog, "powerSupplyOptionsControlBase");
                // The array is longer than the two configured supplies, and the entries without a
                // supply stay null.
                var supplies = TestProgram.Field<PowerSupplyOptionsControl[]>(optionsDialog, "powerSupplyOptionsControls");
                Assert.Equal("Power supply 2", supplies[1].InstanceName);
                Assert.Null(supplies[2]);
                Assert.Equal("30", TestProgram.Field<TextBox>(supplies[1], "outputVoltageTextBox").Text);
                TestProgram.Field<NumericUpDown>(general, "countNumericUpDown").Value = 1;
                TestProgram.Field<ComboBox>(general, "languageComboBox").SelectedItem = "deutsch";
                // The second supply's output voltage is edited and the accept button is pressed,
                // which writes it to the second device element.
                TestProgram.Field<TextBox>(supplies[1], "outputVoltageTextBox").Text = "20";
                ((Button)optionsDialog.AcceptButton).PerformClick();
            }

            XElement saved = XElement.Load(program.OptionsFile).Element("PowerSupplyOptions");
            Assert.Equal("1", saved.Element("Count").Value);
            Assert.Equal("deutsch", saved.Element("LanguageSettings").Value);
            Assert.Equal("20", saved.Element("PowerSupplyDeviceOptions").Elements().ElementAt(1).Element("OutputVoltage").Value);
            CultureInfo culture = Thread.CurrentThread.CurrentUICulture;
            // The restarted program reads the count of 1 and creates a single supply card.
            using (program = program.Restart())
                Assert.Single(program.Window.Cards.OfType<PowerSupply>());
            Thread.CurrentThread.CurrentUICulture = culture;
        }

        [Theory]
        [InlineData("deutsch", "Netzteil 2 Einstellungen", "Netzteil 2 Datenaufzeichnung")]
        [InlineData("english", "Power supply 2 settings", "Power supply 2 data logging")]
        public void SupplyCardsShowTheChosenLanguage(string language, string settings, string dataLogging)
        {
            CultureInfo culture = Thread.CurrentThread.CurrentUICulture;
            try
            {
                using (TestProgram program = TestProgram.Start(options => options.Element("LanguageSettings").Value = language))
                {
                    // The second supply's card and its data-logging card take their tab texts from
                    // the language in the options.
                    PowerSupply powerSupply = program.Card<PowerSupply>(1);
                    Assert.Equal(settings, powerSupply.TabText);
                    Assert.Equal(dataLogging, powerSupply.DataLogging.TabText);
                }
            }
            finally
            {
                Thread.CurrentThread.CurrentUICulture = culture;
            }
        }
    }
}
