/*
 * Checks what the program builds at start from the shipped options, and what closing the window
 * does. With two supplies it creates two supply cards, four analog meters, two data-logging cards,
 * calibration cards with two distinct titles, and a single debug card. A supply whose options
 * don't parse is logged and left without cards.
 */
using System.IO;
using System.Linq;
using System.Xml.Linq;
using LORREVEX;
using LORREVEX.Forms;
using LORREVEX.Framework;
using LORREVEX.Framework.Hardware;
using Xunit;

namespace Bramerio.Tests
{
    public class StartTests
    {
        [Fact]
        public void EachSupplyGetsItsCardsMetersDataLoggingAndCalibrationAndOneDebugCard()
        {
            using (TestProgram program = TestProgram.Start())
            {
                Assert.Equal(2, program.Window.Cards.OfType<PowerSupply>().Count());
                Assert.Equal(4, program.Window.Cards.OfType<AnalogMeter>().Count());
                Assert.Equal(2, program.Window.Cards.OfType<DataLogging>().Count());
                // Only distinct calibration titles are counted, and the two supplies give two
                // titles.
                Assert.Equal(2, program.Window.Cards.OfType<Calibration>().Select(card => card.TabText).Distinct().Count());
                Assert.Single(program.Window.Cards.OfType<Debug>());
            }
        }

        [Fact]
        public void SupplyWhoseOptionsDontParseIsLoggedAndLeftOut()
        {
            using (TestProgram program = TestProgram.Start(options =>
                options.Element("PowerSupplyDeviceOptions").Elements().First().Element("VoltageLimit").Value = "3O"))
            {
                Assert.Single(program.Window.Cards.OfType<PowerSupply>());
                Assert.Single(program.Window.Cards.OfType<Calibration>());
                Assert.Contains("Das Strom-/Spannungslimit in den Optionen hat ein ungültiges Format.", program.Log);
            }
        }

        [Fact]
        public void CloseSwitchesTheSuppliesOffAndSavesTheSetpointsForTheNextStart()
        {
            TestProgram program = TestProgram.Start();
            PowerSupply powerSupply = program.StartedSupply();
            powerSupply.aimVoltageOutputControl.Value = 12.5m;
            powerSupply.PowerOn();
            // Show creates the window handle; without it, Close would dispose the form without
            // raising its closing events.
            program.Window.Show();
            program.Window.Close();

            // Closing releases the supply's port and saves the set point as "12.5".
            Assert.Null(TestProgram.Field<FtdiHardware>(powerSupply, "port"));
            XElement saved = XElement.Load(program.OptionsFile);
            Assert.Equal("12.5", saved.Descendants("Voltage").First().Value);
            // Restart disposes the closed program and starts again on the saved options.
            using (program = program.Restart())
                Assert.Equal(12.5m, program.Card<PowerSupply>().aimVoltageOutputControl.Value);
        }
    }
}
