/*
 * Covers the power supply card: its start-up sequence driven by watchdog ticks, switching on and
 * off, set points held in the options and written to the device, clamping to stored limits, remote
 * calls, and the parsing of option numbers. Ticks and polls are raised by calling the card's
 * private timer handlers, and readings change only on a poll. Each start here erases the EEPROM
 * images, so the supply begins uncalibrated.
 */
using System.Linq;
using System.Xml.Linq;
using LORREVEX.Forms;
using LORREVEX.Options;
using Xunit;

namespace Bramerio.Tests
{
    public class PowerSupplyTests
    {
        /// <summary>
        /// Enabled state of a control found by its field name.
        /// </summary>
        private static bool Enabled(PowerSupply powerSupply, string button)
        {
            return TestProgram.Field<System.Windows.Forms.Control>(powerSupply, button).Enabled;
        }

        /// <summary>
        /// Text of the first text box inside the composite control held in that field, where the
        /// display shows its value.
        /// </summary>
        private static string Shown(object owner, string field)
        {
            return TestProgram.Field<System.Windows.Forms.Control>(owner, field).Controls.Cast<System.Windows.Forms.Control>()
                .First(control => control is System.Windows.Forms.TextBox).Text;
        }

        [Fact]
        public void StartUpLoadsTheCalibrationOnTicksThreeAndFourThenEnablesOn()
        {
            using (TestProgram program = TestProgram.Start())
            {
                PowerSupply powerSupply = program.Card<PowerSupply>();
                // Ticks one and two log nothing about calibration. Tick three checks the output
                // calibration and tick four the input one.
                TestProgram.Call(powerSupply, "WatchdogTick");
                TestProgram.Call(powerSupply, "WatchdogTick");
                Assert.DoesNotContain("not calibrated", program.Log);
                TestProgram.Call(powerSupply, "WatchdogTick");
                Assert.Contains("The output of the module is not calibrated.", program.Log);
                Assert.DoesNotContain("The input of the module is not calibrated.", program.Log);
                Assert.False(Enabled(powerSupply, "onButton"));
                TestProgram.Call(powerSupply, "WatchdogTick");
                Assert.Contains("The input of the module is not calibrated.", program.Log);
                // The not-calibrated messages do not keep On disabled; after tick four, On is
                // enabled and Off is not.
                Assert.True(Enabled(powerSupply, "onButton"));
                Assert.False(Enabled(powerSupply, "offButton"));
            }
        }

        [Fact]
        public void OnWritesTheSetpointsAndTheReadingsFollowThemOffReadsZero()
        {
            using (TestProgram program = TestProgram.Start())
            {
                PowerSupply powerSupply = program.StartedSupply();
                powerSupply.aimVoltageOutputControl.Value = 15;
                powerSupply.aimCurrentOutputControl.Value = 2;
                // Clicking On writes the set points, and the readings follow only after a poll.
                TestProgram.Click(powerSupply, "onButton");
                TestProgram.Poll(powerSupply);

                Assert.True(Enabled(powerSupply, "offButton"));
                Assert.False(Enabled(powerSupply, "onButton"));
                Assert.InRange(powerSupply.MeasuredVoltage, 14.95, 15.05);
                Assert.InRange(powerSupply.MeasuredCurrent, 1.95, 2.05);
                // The voltage display shows four decimals, and the current meter has a label with
                // three decimals followed by " A".
                Assert.Equal(powerSupply.MeasuredVoltage.ToString("0.0000"), Shown(powerSupply, "currentVoltageInputControl"));
                Assert.Contains(powerSupply.MeasuredCurrent.ToString("0.000") + " A",
                    powerSupply.CurrentCurrentAnalogMeter.Controls.Cast<System.Windows.Forms.Control>().Select(label => label.Text));

                TestProgram.Click(powerSupply, "offButton");
                TestProgram.Poll(powerSupply);
                // After Off and a poll, both readings are exactly 0.
                Assert.Equal(0, powerSupply.MeasuredVoltage);
                Assert.Equal(0, powerSupply.MeasuredCurrent);
                Assert.True(Enabled(powerSupply, "onButton"));
            }
        }

        [Fact]
        public void SetpointFieldIsStoredInTheOptionsAndWrittenAtOnceWhileOn()
        {
            using (TestProgram program = TestProgram.Start())
            {
                PowerSupply powerSupply = program.StartedSupply();
                var deviceOptions = ((BramerioOptionsData)program.Window.OptionsData).PowerSupplyOptions.PowerSupplyDeviceOptions[0];
                powerSupply.aimVoltageOutputControl.Value = 10;
                powerSupply.PowerOn();
                // Changing the field while on writes it to the options at once and sets UReg; the
                // measured value follows after the poll.
                powerSupply.aimVoltageOutputControl.Value = 20;
                TestProgram.Poll(powerSupply);

                Assert.Equal(20m, deviceOptions.Voltage);
                Assert.Equal(20m, powerSupply.UReg);
                Assert.InRange(powerSupply.MeasuredVoltage, 19.95, 20.05);
            }
        }

        [Fact]
        public void StoredSetpointAboveTheLimitIsClampedAtStart()
        {
            using (TestProgram program = TestProgram.Start(options =>
            {
                XElement device = options.Element("PowerSupplyDeviceOptions").Elements().First();
                // A stored set point of 40 above a limit of 24 is clamped at start: the field's
                // maximum, its value and the stored option all become 24.
                device.Element("Voltage").Value = "40";
                device.Element("VoltageLimit").Value = "24";
            }))
            {
                PowerSupply powerSupply = program.Card<PowerSupply>();
                Assert.Equal(24m, powerSupply.aimVoltageOutputControl.Maximum);
                Assert.Equal(24m, powerSupply.aimVoltageOutputControl.Value);
                Assert.Equal(24m, ((BramerioOptionsData)program.Window.OptionsData).PowerSupplyOptions.PowerSupplyDeviceOptions[0].Voltage);
            }
        }

        [Fact]
        public void RemoteCallsAnswerAsTheirCodeSays()
        {
            using (TestProgram program = TestProgram.Start(options =>
                options.Element("PowerSupplyDeviceOptions").Elements().ElementAt(1).Element("Active").Value = "false"))
            {
                PowerSupply powerSupply = program.StartedSupply();
                // SetValue answers 1 for Ureg and Ireg. With the query flag set it answers 1
                // without changing UReg, so UReg stays 15.
                Assert.Equal(1, powerSupply.SetValue("Ureg", "15", false, false));
                Assert.Equal(1, powerSupply.SetValue("Ireg", "2", false, false));
                Assert.Equal(1, powerSupply.SetValue("Ureg", "5", true, false));
                // Umon cannot be set and answers 0.
                Assert.Equal(0, powerSupply.SetValue("Umon", "5", false, false));
                Assert.Equal(15m, powerSupply.UReg);
                Assert.Equal(1, powerSupply.SetEvent("PowerOn", false, false));
                // DataLoggingOn is not handled by the supply, which answers 0.
                Assert.Equal(0, powerSupply.SetEvent("DataLoggingOn", false, false));
                TestProgram.Poll(powerSupply);

                double voltage, current, queried;
                Assert.Equal(1, powerSupply.GetValue("Umon", out voltage, false, false));
                Assert.Equal(1, powerSupply.GetValue("Imon", out current, false, false));
                // A query answers 1 and returns -999999999 rather than a reading.
                Assert.Equal(1, powerSupply.GetValue("Umon", out queried, true, false));
                Assert.InRange(voltage, 14.95, 15.05);
                Assert.InRange(current, 1.95, 2.05);
                Assert.Equal(-999999999, queried);
                string serialNumber;
                Assert.Equal(1, powerSupply.GetValue("SerialNumber", out serialNumber, false, false));
                Assert.Equal("PS0001", serialNumber);
                // Asking for Umon through the string overload answers 0.
                Assert.Equal(0, powerSupply.GetValue("Umon", out serialNumber, false, false));
                Assert.Equal(1, program.Card<PowerSupply>(1).GetValue("SerialNumber", out serialNumber, false, false));
                Assert.Equal("", serialNumber);

                // PowerOff as a remote event switches the output off, and the next poll reads 0.
                Assert.Equal(1, powerSupply.SetEvent("PowerOff", false, false));
                TestProgram.Poll(powerSupply);
                Assert.Equal(0, powerSupply.MeasuredVoltage);
            }
        }

        [Theory]
        [InlineData("12,5")]
        [InlineData("12.5")]
        public void OptionStringsTakeCommaOrDot(string outputVoltage)
        {
            using (TestProgram program = TestProgram.Start(options =>
                options.Element("PowerSupplyDeviceOptions").Elements().First().Element("OutputVoltage").Value = outputVoltage))
            {
                PowerSupply powerSupply = program.StartedSupply();
                // "12,5" and "12.5" both give a range maximum of 12.5, so option strings take
                // either decimal separator.
                Assert.Equal(12.5, powerSupply.aimVoltageOutputControl.Ranges[0].Maximum);
                powerSupply.aimVoltageOutputControl.Value = 10;
                powerSupply.PowerOn();
                TestProgram.Poll(powerSupply);
                Assert.InRange(powerSupply.MeasuredVoltage, 9.95, 10.05);
            }
        }
    }
}
