/*
 * Drives the calibration card of the first supply the way a user would: text is typed into its
 * private text boxes and clicks are raised through reflection by TestProgram, which rethrows a
 * handler's exception so that a failed step surfaces in the test. Each test starts from erased
 * EEPROM images and a supply that has had its four start-up ticks. Results are read back from the
 * card's list box and from the EEPROM values the supply reports. Output calibration takes a start
 * click, one plain continue, then two continues with readings; input calibration takes two
 * continues at two set points.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using LORREVEX.Forms;
using Xunit;

namespace Bramerio.Tests
{
    public class CalibrationTests
    {
        /// <summary>
        /// Last line the list box shows once a calibration has been stored and verified; lines are
        /// compared whole, so the text must match exactly.
        /// </summary>
        private const string Success = "6. Kalibration wurde erfolgreich durchgeführt.";

        /// <summary>
        /// Sets the text of a private text box found by field name; an unknown name ends in a
        /// NullReferenceException inside Field.
        /// </summary>
        private static void Enter(Calibration calibration, string field, string text)
        {
            TestProgram.Field<TextBox>(calibration, field).Text = text;
        }

        /// <summary>
        /// Every item is cast to string, so a list box entry of any other type would throw here.
        /// </summary>
        private static string[] Lines(Calibration calibration)
        {
            return TestProgram.Field<ListBox>(calibration, "lorrevexListBox").Items.Cast<string>().ToArray();
        }

        /// <summary>
        /// Both readings are typed before the click, because the continue handler reads the text
        /// boxes when it runs.
        /// </summary>
        private static void ContinueOutput(Calibration calibration, string ureg, string ireg)
        {
            Enter(calibration, "lorrevexUregTextBox", ureg);
            Enter(calibration, "lorrevexIregTextBox", ireg);
            TestProgram.Click(calibration, "lorrevexContinueOutputCalButton");
        }

        [Fact]
        public void OutputCalibrationStoresAndVerifiesTheCoefficients()
        {
            using (TestProgram program = TestProgram.Start())
            {
                PowerSupply powerSupply = program.StartedSupply();
                Calibration calibration = program.Card<Calibration>();
                // Start, then one continue with no readings yet; the next two continues carry the
                // readings for the lower and the upper level.
                TestProgram.Click(calibration, "lorrevexStartOutputCalButton");
                TestProgram.Click(calibration, "lorrevexContinueOutputCalButton");
                ContinueOutput(calibration, "1.02", "0.98");
                // "4,06" is written with a comma and still counts as 4.06, as the gain check below
                // assumes.
                ContinueOutput(calibration, "4,06", "3.95");

                Assert.Contains(Success, Lines(calibration));
                // 221 at the output-done address marks the output as calibrated.
                Assert.Equal(221, powerSupply.GetEepromValue(powerSupply.ModuleCalOutputDoneAddress));
                // Expected gain from the two Ureg readings against levels 1 and 4: (1 - 4) / (1.02
                // - 4.06) = -3 / -3.04, about 0.987.
                Assert.Equal((1 - 4) / (1.02 - 4.06), powerSupply.GetEepromValue(powerSupply.UregGainAddress));
                // Expected offset: (0.98 * 4 - 3.95 * 1) / (0.98 - 3.95) = (3.92 - 3.95) / -2.97,
                // about 0.0101.
                Assert.Equal((0.98 * 4 - 3.95 * 1) / (0.98 - 3.95), powerSupply.GetEepromValue(powerSupply.IregOffsetAddress));
            }
        }

        [Fact]
        public void UnparsableReadingShowsItsErrorAndTheStepRepeats()
        {
            using (TestProgram program = TestProgram.Start())
            {
                program.StartedSupply();
                Calibration calibration = program.Card<Calibration>();
                TestProgram.Click(calibration, "lorrevexStartOutputCalButton");
                TestProgram.Click(calibration, "lorrevexContinueOutputCalButton");

                // "O.98" begins with the letter O. Assert.Throws<Exception> matches only that
                // exact type, not a subclass such as FormatException.
                Exception error = Assert.Throws<Exception>(() => ContinueOutput(calibration, "1.02", "O.98"));
                Assert.Equal("Der eingegebene Messwert O.98 hat ein ungültiges Format.", error.Message);
                // The step fails as a whole: even the Ureg reading, which did parse, is not
                // logged.
                Assert.DoesNotContain("Ureg = 1.02 V", Lines(calibration));

                // The same step with good readings now goes through, so the failed attempt did not
                // advance the sequence.
                ContinueOutput(calibration, "1.02", "0.98");
                Assert.Contains("Ireg = 0.98 V", Lines(calibration));
                // An empty field fails too, and the card stays at the upper level, so the next
                // continue with both readings completes it.
                Assert.Throws<Exception>(() => ContinueOutput(calibration, "", "3.95"));
                ContinueOutput(calibration, "4.06", "3.95");
                Assert.Contains(Success, Lines(calibration));
            }
        }

        [Fact]
        public void FailureAtTheFirstOutputStepIsShownAndTheStepRepeats()
        {
            using (TestProgram program = TestProgram.Start(options =>
                options.Element("PowerSupplyDeviceOptions").Elements().First().Element("CurrentLimit").Value = "0.5"))
            {
                program.StartedSupply();
                Calibration calibration = program.Card<Calibration>();
                TestProgram.Click(calibration, "lorrevexStartOutputCalButton");

                // With the current limit lowered to 0.5, the first continue throws
                // ArgumentOutOfRangeException and the prompt for the readings is not added.
                Assert.Throws<ArgumentOutOfRangeException>(() => TestProgram.Click(calibration, "lorrevexContinueOutputCalButton"));
                Assert.DoesNotContain("2. Bitte die Spannungen an Ureg und Ireg messen", Lines(calibration));
                // Because step one never completed, this continue repeats it and fails the same
                // way instead of taking the readings.
                Assert.Throws<ArgumentOutOfRangeException>(() => ContinueOutput(calibration, "1.02", "0.98"));
                Assert.DoesNotContain("Ureg = 1.02 V", Lines(calibration));
            }
        }

        [Fact]
        public void InputCalibrationAtTwoLevelsStoresAndVerifiesTheCoefficients()
        {
            using (TestProgram program = TestProgram.Start())
            {
                PowerSupply powerSupply = program.StartedSupply();
                Calibration calibration = program.Card<Calibration>();
                // The first level, 5 V and 1 A, is set and polled before the calibration starts;
                // the second level, 20 V and 4 A, is set before the second continue.
                powerSupply.PowerOn();
                powerSupply.UReg = 5;
                powerSupply.IReg = 1;
                TestProgram.Poll(powerSupply);
                TestProgram.Click(calibration, "lorrevexStartInputCalButton");
                TestProgram.Click(calibration, "lorrevexContinueInputCalButton");
                powerSupply.UReg = 20;
                powerSupply.IReg = 4;
                TestProgram.Poll(powerSupply);
                double upperVoltage = powerSupply.MeasuredVoltage, lowerVoltage = Convert.ToDouble(Lines(calibration)
                    .First(line => line.StartsWith("Umon = ")).Substring(7, 5));
                TestProgram.Click(calibration, "lorrevexContinueInputCalButton");

                Assert.Contains(Success, Lines(calibration));
                Assert.Equal(221, powerSupply.GetEepromValue(powerSupply.ModuleCalInputDoneAddress));
                // The last argument rounds both values to two decimals before they are compared.
                Assert.Equal(-3 / (lowerVoltage - upperVoltage), powerSupply.GetEepromValue(powerSupply.UmonGainAddress), 2);
            }
        }

        [Fact]
        public void StoredCalibrationIsLoadedAtTheNextStart()
        {
            // This instance is not in a using block because Restart disposes it. The EEPROM values
            // written below survive the restart, since only Start erases the images.
            TestProgram program = TestProgram.Start();
            PowerSupply powerSupply = program.StartedSupply();
            // Writes a full calibration straight to EEPROM: Ureg gain 0.5, Umon gain 3, the other
            // gains 1, all offsets 0, and 221 at both done addresses.
            powerSupply.WriteEeprom(0.5, powerSupply.UregGainAddress);
            powerSupply.WriteEeprom(0, powerSupply.UregOffsetAddress);
            powerSupply.WriteEeprom(1, powerSupply.IregGainAddress);
            powerSupply.WriteEeprom(0, powerSupply.IregOffsetAddress);
            powerSupply.WriteEeprom(221, powerSupply.ModuleCalOutputDoneAddress);
            powerSupply.WriteEeprom(3, powerSupply.UmonGainAddress);
            powerSupply.WriteEeprom(0, powerSupply.UmonOffsetAddress);
            powerSupply.WriteEeprom(1, powerSupply.ImonGainAddress);
            powerSupply.WriteEeprom(0, powerSupply.ImonOffsetAddress);
            powerSupply.WriteEeprom(221, powerSupply.ModuleCalInputDoneAddress);

            using (program = program.Restart())
            {
                powerSupply = program.StartedSupply();
                powerSupply.UReg = 15;
                powerSupply.IReg = 2;
                powerSupply.PowerOn();
                TestProgram.Poll(powerSupply);

                // With both done markers present, the restarted supply logs neither not-calibrated
                // message.
                Assert.DoesNotContain("not calibrated", program.Log);
                // Half the output (7.5 V) read three times over.
                Assert.InRange(powerSupply.MeasuredVoltage, 22.3, 22.6);
                // Imon gain 1 and offset 0 leave the 2 A set point as read.
                Assert.InRange(powerSupply.MeasuredCurrent, 1.95, 2.05);
            }
        }
    }
}
