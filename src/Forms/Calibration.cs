/*
 * Guides an operator through two two-point calibrations of a power supply and stores the results
 * in its EEPROM. Output calibration sets the supply's Ureg and Ireg setpoints to 1.0 and then 4.0,
 * and the operator types in the voltages measured with a meter. Input calibration asks the
 * operator to apply 1 V and then 4 V, and the form averages the supply's own Umon and Imon
 * readings. Each Start handler clears the instruction list, resets the shared step counter and
 * switches the buttons. Each Continue click runs the step that matches the counter and then
 * advances it. The last step computes a gain and an offset per channel, writes them and a done
 * marker, and a Test method reads them back before the indicator turns green.
 */
using System;
using System.Windows.Forms;
using System.Globalization;
using System.Threading;

using LORREVEX.Framework;
using LORREVEX.Framework.Options;
using LORREVEX.Framework.Logger;
using LORREVEX.Framework.Forms;

namespace LORREVEX.Forms
{
    public partial class Calibration : LORREVEX.Framework.Forms.Card
    {
        #region Constructor + Destructor
        /// <summary>
        /// Sizes every measurement array to two points. Index 0 is the lower 1.0 point and index 1
        /// the upper 4.0 point. The Continue handlers index into these arrays, so they must exist
        /// before the first click.
        /// </summary>
        public Calibration(Logger logger, Trace trace, CardParameter myCardParameter, PowerSupply powerSupplyControl)
            : base(logger, trace, "Device Calibration", myCardParameter)
        {
            this.powerSupplyControl = powerSupplyControl;
            InitializeComponent();
            // Both Continue buttons start disabled, so a sequence can only begin through a Start
            // click, which zeroes the counter and prints the first instructions.
            lorrevexContinueOutputCalButton.Enabled = false;
            lorrevexContinueInputCalButton.Enabled = false;
            onOffPictureBoxInCal.Image = Properties.Resources.green_off_16;
            onOffpictureBoxOutCal.Image = Properties.Resources.green_off_16;
            // Each row of uMon and iMon holds stabCount raw samples for one calibration point; the
            // averages go to uMonStab and iMonStab.
            uMon = new double[2, stabCount];
            iMon = new double[2, stabCount];
            uMonStab = new double[2];
            iMonStab = new double[2];
            uReg = new double[2];
            iReg = new double[2];
            this.lorrevexListBox.Items.Add("Bitte starten Sie die gewünschte Kalibration");
            this.lorrevexListBox.Items.Add("über den jeweiligen Startknopf. Bitte folgen");
            this.lorrevexListBox.Items.Add("Sie den Anweisungen.");
        }
        #endregion
        #region Private

        #region Events


        #region lorrevexStartOutputCalButton_Click
        private void lorrevexStartOutputCalButton_Click(object sender, EventArgs e)
        {
            this.lorrevexListBox.Items.Clear();
            // This counter is shared with the input calibration, so starting either sequence
            // ends the other one: its Continue button is disabled and its Start button enabled.
            measurementCount = 0; 
            this.lorrevexListBox.Items.Add("Ausgangskalibration gestartet");
            this.lorrevexListBox.Items.Add("");
            this.lorrevexListBox.Items.Add("1. Im folgenden werden nacheinander zwei Spannungen");
            this.lorrevexListBox.Items.Add("an Ureg und Ireg ausgegeben. Bitte messen Sie diese");
            this.lorrevexListBox.Items.Add("mit einem kalibrierten Spannungsmessgerät und tragen");
            this.lorrevexListBox.Items.Add("die Werte in die vorgesehenen Textfelder ein. Bitte");
            this.lorrevexListBox.Items.Add("starten Sie den Ablauf mit der 'Weiter'-Taste.");
            this.lorrevexListBox.Items.Add("");
            // Only this sequence's Continue button is live, so its clicks drive the counter that
            // was just reset.
            lorrevexStartOutputCalButton.Enabled = false;
            lorrevexContinueOutputCalButton.Enabled = true;
            lorrevexStartInputCalButton.Enabled = true;
            lorrevexContinueInputCalButton.Enabled = false;
            // Turns the indicator off until TestOutputCal confirms the new values.
            onOffpictureBoxOutCal.Image = Properties.Resources.green_off_16;
        }
        #endregion

        #region lorrevexContinueOutputCalButton_Click
        /// <summary>
        /// Counter 0 switches the output on at the lower setpoints. Counter 1 stores the first pair
        /// of meter readings and raises the setpoints. Counter 2 switches off, stores the second
        /// pair and computes and saves the calibration.
        /// </summary>
        private void lorrevexContinueOutputCalButton_Click(object sender, EventArgs e)
        {


            // Only one branch runs per click, because the counter is incremented only at the end
            // of the handler.
            if (measurementCount == 0)
            {
                try
                {
                    // Both setpoints get LowerVoltage (1.0), which is aimValue[0] in the gain and
                    // offset formulas below.
                    powerSupplyControl.IReg = System.Convert.ToDecimal(LowerVoltage);
                    powerSupplyControl.UReg = System.Convert.ToDecimal(LowerVoltage);
                    powerSupplyControl.PowerOn();
                   
                }
                catch (Exception exception)
                {
                    // A failure here is logged and thrown on, before the instructions appear and
                    // before the counter advances, so the next click repeats this step.
                    Logger.Log(this.GetType().ToString(), LogLevel.Error, exception);
                    Logger.Log(this.GetType().ToString(), LogLevel.Debug, exception.StackTrace);
                    throw;
                }
                // The operator reads the meter and fills both text boxes before the next click.
                this.lorrevexListBox.Items.Add("2. Bitte die Spannungen an Ureg und Ireg messen");
                this.lorrevexListBox.Items.Add("und in die Textfelder eintragen. Bitte betätigen");
                this.lorrevexListBox.Items.Add("Sie danach die 'Weiter'-Taste.");
                this.lorrevexListBox.Items.Add("");
            }
            if (measurementCount == 1)
            {
                // With the counter at 1, index 0 receives the lower point. If either field fails
                // to parse, checkDoubleValue throws before the counter increments, so the operator
                // can correct the text and click again.
                uReg[measurementCount-1] = checkDoubleValue(lorrevexUregTextBox.Text);
                iReg[measurementCount-1] = checkDoubleValue(lorrevexIregTextBox.Text);
                this.lorrevexListBox.Items.Add("Ureg = " + uReg[measurementCount - 1].ToString() + " V");
                this.lorrevexListBox.Items.Add("Ireg = " + iReg[measurementCount - 1].ToString() + " V");
                this.lorrevexListBox.Items.Add("");
                this.lorrevexListBox.Items.Add("3. Bitte die Spannungen an Ureg und Ireg messen");
                this.lorrevexListBox.Items.Add("und in die Textfelder eintragen. Bitte betätigen");
                this.lorrevexListBox.Items.Add("Sie danach die 'Weiter'-Taste.");
                this.lorrevexListBox.Items.Add("");
                // Clears the fields so the second reading cannot be mistaken for leftover text
                // from the first.
                this.lorrevexUregTextBox.Text = "";
                this.lorrevexIregTextBox.Text = "";
                // The output stays on from step 0; only the setpoints move to UpperVoltage (4.0)
                // for the second reading.
                powerSupplyControl.IReg = System.Convert.ToDecimal(UpperVoltage);
                powerSupplyControl.UReg = System.Convert.ToDecimal(UpperVoltage);
            }
            if (measurementCount == 2)
            {
                try
                {
                    // A failure to switch off is only logged and not rethrown, so the readings are
                    // still stored and the calibration is still computed.
                    powerSupplyControl.PowerOff(true);
                }
                catch (Exception exception)
                {
                    Logger.Log(this.GetType().ToString(), LogLevel.Error, exception);
                    Logger.Log(this.GetType().ToString(), LogLevel.Debug, exception.StackTrace);
                }
                
                // Index 1 receives the upper point. A parse failure here leaves the counter at 2,
                // so the next click repeats the switch-off and this step.
                uReg[measurementCount-1] = checkDoubleValue(lorrevexUregTextBox.Text);
                iReg[measurementCount-1] = checkDoubleValue(lorrevexIregTextBox.Text);
                this.lorrevexListBox.Items.Add("Ureg = " + uReg[measurementCount - 1].ToString() + " V");
                this.lorrevexListBox.Items.Add("Ireg = " + iReg[measurementCount - 1].ToString() + " V");
                this.lorrevexListBox.Items.Add("");
                this.lorrevexListBox.Items.Add("4. Kalibrierwerte werden ermittelt ...");
                this.lorrevexListBox.Items.Add("");
                // Enabled before the writes, so a failed write or read-back check can be restarted.
                lorrevexStartOutputCalButton.Enabled = true;
                // The gain and offset satisfy aim = gain × measured + offset at both points.
                // Example: readings 1.1 and 4.3 give gain = (1.0 − 4.0) / (1.1 − 4.3) = 0.9375.
                gainUreg = (aimValue[0] - aimValue[1]) / (uReg[0] - uReg[1]);
                powerSupplyControl.WriteEeprom(gainUreg, powerSupplyControl.UregGainAddress);
                // For the same example, offset = (1.1 × 4.0 − 4.3 × 1.0) / (−3.2) = −0.03125, and
                // 0.9375 × 1.1 − 0.03125 = 1.0. Equal readings make the divisor zero, which yields
                // infinity or NaN in double arithmetic rather than an exception.
                offsetUreg = (uReg[0] * aimValue[1] - uReg[1] * aimValue[0]) / (uReg[0] - uReg[1]);
                powerSupplyControl.WriteEeprom(offsetUreg, powerSupplyControl.UregOffsetAddress);
                
                // Ireg uses the same two-point formulas with its own pair of readings.
                gainIreg = (aimValue[0] - aimValue[1]) / (iReg[0] - iReg[1]);
                powerSupplyControl.WriteEeprom(gainIreg, powerSupplyControl.IregGainAddress);
                offsetIreg = (iReg[0] * aimValue[1] - iReg[1] * aimValue[0]) / (iReg[0] - iReg[1]);
                powerSupplyControl.WriteEeprom(offsetIreg, powerSupplyControl.IregOffsetAddress);
                // The marker 221 is written after all four coefficients. TestOutputCal expects
                // this exact value on read-back.
                powerSupplyControl.WriteEeprom(221, powerSupplyControl.ModuleCalOutputDoneAddress);
                this.lorrevexListBox.Items.Add("5. Kalibrierwerte wurden gespeichert.");
                this.lorrevexListBox.Items.Add("");
                // If the read-back fails, this throws, the counter stays at 2, and another
                // Continue click recomputes and rewrites everything from uReg[0] and the current
                // text boxes.
                TestOutputCal();
            }
            // Once the counter passes 2, no branch matches, and further clicks only raise the
            // counter until Start resets it.
            measurementCount++;
        }
        #endregion

        #region TestOutputCal
        /// <summary>
        /// Reads back the four coefficients and the done marker, then compares them with the values
        /// this form just computed.
        /// </summary>
        private void TestOutputCal()
        {
            // The stored marker is read as a double and truncated to int for the comparison with
            // 221.
            int outputCalDone = (int)powerSupplyControl.GetEepromValue(powerSupplyControl.ModuleCalOutputDoneAddress);
            Double readGainUreg = powerSupplyControl.GetEepromValue(powerSupplyControl.UregGainAddress);
            Double readOffsetUreg = powerSupplyControl.GetEepromValue(powerSupplyControl.UregOffsetAddress);
            Double readGainIreg = powerSupplyControl.GetEepromValue(powerSupplyControl.IregGainAddress);
            Double readOffsetIreg = powerSupplyControl.GetEepromValue(powerSupplyControl.IregOffsetAddress);
            // The comparison is exact, so a written double must come back bit-for-bit equal. Any
            // difference throws before the indicator changes, and the indicator stays off.
            if (gainUreg != readGainUreg || offsetUreg != readOffsetUreg || gainIreg != readGainIreg || 
                offsetIreg != readOffsetIreg || 221 != outputCalDone )
                {
                    throw new Exception("Calibration: Fehler beim Speichern der Kalibrierwerte für Ureg/Ireg.");
                }
            onOffpictureBoxOutCal.Image = Properties.Resources.green_on_16;
            this.lorrevexListBox.Items.Add("6. Kalibration wurde erfolgreich durchgeführt.");
            this.lorrevexListBox.Items.Add("");
            lorrevexStartOutputCalButton.Enabled = true;
   
        }
        #endregion

        #region checkDoubleValue
        /// <summary>
        /// Parses an operator entry that may use either a comma or a dot as the decimal separator.
        /// Example: "1,25" succeeds on the first try and "1.25" on the second, and both return
        /// 1.25.
        /// </summary>
        private double checkDoubleValue(string textBoxValue)
        {
            double test;
            // A new NumberFormatInfo carries no user culture settings, so only the separator set
            // here decides how the text parses.
            System.Globalization.NumberFormatInfo provider = new System.Globalization.NumberFormatInfo();
            provider.NumberDecimalSeparator = ",";
            bool ret = double.TryParse(textBoxValue, System.Globalization.NumberStyles.Float, provider, out test);
            if (ret == false)
            {
                // The second attempt runs only when the comma attempt fails.
                provider.NumberDecimalSeparator = ".";
                ret = double.TryParse(textBoxValue, System.Globalization.NumberStyles.Float, provider, out test);
            }
            // An entry that fails both attempts, such as an empty field, raises an exception whose
            // message quotes the entered text.
            if (ret == false)
            {
                throw (new Exception("Der eingegebene Messwert " + textBoxValue + " hat ein ungültiges Format."));
            }
            return test;
        }
        #endregion

        #region lorrevexStartInputCalButton_Click
        /// <summary>
        /// Mirrors the output Start handler for the input sequence. It resets the same counter and
        /// the same list, and it leaves the output side restartable.
        /// </summary>
        private void lorrevexStartInputCalButton_Click(object sender, EventArgs e)
        {
            this.lorrevexListBox.Items.Clear();
            measurementCount = 0;
            this.lorrevexListBox.Items.Add("Eingangskalibration gestartet");
            this.lorrevexListBox.Items.Add("");
            this.lorrevexListBox.Items.Add("1. Bitte schließen Sie eine Spannungsversorgung von");
            this.lorrevexListBox.Items.Add("U = 1 VDC an Umon und Imon an. Bestätigen Sie dieses");
            this.lorrevexListBox.Items.Add("mit der 'Weiter'-Taste.");
            this.lorrevexListBox.Items.Add("");
            lorrevexStartInputCalButton.Enabled = false;
            lorrevexContinueInputCalButton.Enabled = true;
            lorrevexStartOutputCalButton.Enabled = true;
            lorrevexContinueOutputCalButton.Enabled = false;
            // Turns the indicator off until TestInputCal confirms the new values.
            onOffPictureBoxInCal.Image = Properties.Resources.green_off_16;
        }
        #endregion

        #region lorrevexContinueInputCalButton_Click
        /// <summary>
        /// Counter 0 samples the 1 V point and counter 1 samples the 4 V point. The operator
        /// changes the applied voltage between the two clicks, and the code does not check it.
        /// </summary>
        private void lorrevexContinueInputCalButton_Click(object sender, EventArgs e)
        {
            if (measurementCount == 0)
            {
                // Takes stabCount (5) samples of MeasuredVoltage and MeasuredCurrent into the row
                // for the current point.
                for (int i = 0; i < stabCount; i++)
                {
                    uMon[measurementCount, i] = powerSupplyControl.MeasuredVoltage;
                    iMon[measurementCount, i] = powerSupplyControl.MeasuredCurrent;
                    // The sleeps run inside the click handler, so the form stops responding for
                    // about 2 s (5 × 400 ms) per point.
                    Thread.Sleep(400);
                }
                Double voltageSum = 0.0;
                Double currentSum = 0.0;

                for (int i = 0; i < stabCount; i++)
                {
                    voltageSum = voltageSum + uMon[measurementCount, i];
                    currentSum = currentSum + iMon[measurementCount, i];

                }

                // Plain mean of the samples. Example: 0.98, 1.00, 1.02, 1.00 and 1.00 sum to 5.00,
                // and 5.00 / 5 = 1.00.
                uMonStab[measurementCount] = voltageSum / stabCount;
                iMonStab[measurementCount] = currentSum / stabCount;
                // The text boxes show one new reading taken after the loop, while the list shows
                // the averaged value used in the calculation.
                lorrevexUmonTextBox.Text = powerSupplyControl.MeasuredVoltage.ToString("0.000");
                lorrevexImonTextBox.Text = powerSupplyControl.MeasuredCurrent.ToString("0.000");
                this.lorrevexListBox.Items.Add("Umon = " + uMonStab[measurementCount].ToString("0.000") + " V");
                this.lorrevexListBox.Items.Add("Imon = " + iMonStab[measurementCount].ToString("0.000") + " V");
                this.lorrevexListBox.Items.Add("");
                this.lorrevexListBox.Items.Add("2. Bitte schließen Sie eine Spannungsversorgung von");
                this.lorrevexListBox.Items.Add("U = 4 VDC an Umon und Imon an. Bestätigen Sie dieses");
                this.lorrevexListBox.Items.Add("mit der 'Weiter'-Taste.");
                this.lorrevexListBox.Items.Add("");
            }
            if (measurementCount == 1)
            {
                for (int i = 0; i < stabCount; i++)
                {
                    uMon[measurementCount, i] = powerSupplyControl.MeasuredVoltage;
                    iMon[measurementCount, i] = powerSupplyControl.MeasuredCurrent;
                    Thread.Sleep(400);
                }
                Double voltageSum = 0.0;
                Double currentSum = 0.0;
                for (int i = 0; i < stabCount; i++)
                { 
                    voltageSum = voltageSum + uMon[measurementCount, i];
                    currentSum = currentSum + iMon[measurementCount, i];
                 
                }
                uMonStab[measurementCount] = voltageSum / stabCount;
                iMonStab[measurementCount] = currentSum / stabCount;
                lorrevexUmonTextBox.Text = powerSupplyControl.MeasuredVoltage.ToString("0.000") ;
                lorrevexImonTextBox.Text = powerSupplyControl.MeasuredCurrent.ToString("0.000") ;
                this.lorrevexListBox.Items.Add("Umon = " + uMonStab[measurementCount].ToString("0.000") + " V");
                this.lorrevexListBox.Items.Add("Imon = " + iMonStab[measurementCount].ToString("0.000") + " V");
                this.lorrevexListBox.Items.Add("");
                this.lorrevexListBox.Items.Add("4. Kalibrierwerte werden ermittelt ...");
                this.lorrevexListBox.Items.Add("");
                // Enabled before the writes, so a failed write or read-back check still lets the
                // operator restart the input sequence.
                lorrevexStartInputCalButton.Enabled = true;
                // Uses the same formulas as the output side, with the averages. Example: averages
                // 0.95 and 3.95 give gain = −3 / −3 = 1.0 and offset = (3.8 − 3.95) / −3 = 0.05,
                // which maps 0.95 to 1.0.
                gainUmon = (aimValue[0] - aimValue[1]) / (uMonStab[0] - uMonStab[1]);
                powerSupplyControl.WriteEeprom(gainUmon, powerSupplyControl.UmonGainAddress);
                offsetUmon = (uMonStab[0] * aimValue[1] - uMonStab[1] * aimValue[0]) / (uMonStab[0] - uMonStab[1]);
                powerSupplyControl.WriteEeprom(offsetUmon, powerSupplyControl.UmonOffsetAddress);

                gainImon = (aimValue[0] - aimValue[1]) / (iMonStab[0] - iMonStab[1]);
                powerSupplyControl.WriteEeprom(gainImon, powerSupplyControl.ImonGainAddress);
                offsetImon = (iMonStab[0] * aimValue[1] - iMonStab[1] * aimValue[0]) / (iMonStab[0] - iMonStab[1]);
                powerSupplyControl.WriteEeprom(offsetImon, powerSupplyControl.ImonOffsetAddress);
                // The input done marker is written last, after all four coefficients.
                powerSupplyControl.WriteEeprom(221, powerSupplyControl.ModuleCalInputDoneAddress);
                this.lorrevexListBox.Items.Add("5. Kalibrierwerte wurden gespeichert.");
                this.lorrevexListBox.Items.Add("");
                // If this throws, the counter stays at 1, and the next Continue click re-samples
                // the upper point and rewrites all values.
                TestInputCal();
            }
            // Advances only after a click completes without an exception. Past 1, clicks match no
            // branch until Start resets the counter.
            measurementCount++;
        }
        #endregion

        #region TestInputCal
        /// <summary>
        /// Reads back the Umon and Imon coefficients and the input done marker, and compares them
        /// with the values just computed.
        /// </summary>
        private void TestInputCal()
        {
            int inputCalDone = (int)powerSupplyControl.GetEepromValue(powerSupplyControl.ModuleCalInputDoneAddress);
            Double readUmonGain = powerSupplyControl.GetEepromValue(powerSupplyControl.UmonGainAddress);
            Double readUmonOffset = powerSupplyControl.GetEepromValue(powerSupplyControl.UmonOffsetAddress);
            Double readImonGain = powerSupplyControl.GetEepromValue(powerSupplyControl.ImonGainAddress);
            Double readImonOffset = powerSupplyControl.GetEepromValue(powerSupplyControl.ImonOffsetAddress);
            // Requires exact equality of every coefficient and the marker 221. Any mismatch throws
            // and leaves the indicator off.
            if (gainUmon != readUmonGain || offsetUmon != readUmonOffset ||
                gainImon != readImonGain || offsetImon != readImonOffset ||
                inputCalDone != 221)
            {
                throw new Exception("Calibration: Fehler beim Speichern der Kalibrierwerte für Umon/Imon.");
            }
            onOffPictureBoxInCal.Image = Properties.Resources.green_on_16;
            this.lorrevexListBox.Items.Add("6. Kalibration wurde erfolgreich durchgeführt.");
            this.lorrevexListBox.Items.Add("");
            // The Start button was already enabled before the writes; this keeps it enabled after
            // a successful check.
            lorrevexStartInputCalButton.Enabled = true;
           

        }
        #endregion
        #endregion
        #endregion
    }
}
