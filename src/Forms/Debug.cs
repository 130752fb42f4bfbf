/*
 * Debug card that drives an FTDI-based interface: it opens the port, switches a power-supply pin,
 * pulses a watchdog pin, and talks to a DAC and an ADC over an I2C bus it bit-bangs on the two
 * lowest GPIO bits. The I2C helpers only append command bytes to the shared sendBuffer. I2CExecute
 * appends the flush command, sends the whole buffer in one write, clears it and reads the reply. A
 * transaction is therefore built as I2CStart, one or more byte writes or the combined write/read,
 * then I2CStop, and finally I2CExecute with the expected reply length. Connect opens the port that
 * the hardware calls use, and Disconnect switches the supply off before closing it. Button
 * handlers run these operations on the UI thread and log any exception instead of letting it
 * escape.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using LORREVEX.Framework.Controls;
using LORREVEX.Framework.Forms;
using LORREVEX.Framework.Logger;
using LORREVEX.Framework.Options;
using LORREVEX.Options;
using LORREVEX.Framework.Visualization;

namespace LORREVEX.Forms
{
    public class Debug : Card
    {
        /// <summary>
        /// Null while disconnected. Connect creates and opens it, and Disconnect closes it and sets
        /// it back to null; I2CTest and startWatchdogButton_Click check it before use.
        /// </summary>
        private LORREVEX.Framework.Hardware.FtdiHardware port;

        private const byte AdDirection = 0;
        private const byte AdValue = 0;
        /// <summary>
        /// Shared command accumulator. The I2C helpers and shutDownPowerSupply append to it, and
        /// I2CExecute or shutDownPowerSupply sends and clears it in one go, so bytes left from an
        /// unfinished transaction go out with the next flush.
        /// </summary>
        private readonly List<byte> sendBuffer = new List<byte>();
        /// <summary>
        /// Supplies the Ident that Connect uses to select the device.
        /// </summary>
        private readonly LORREVEX.Options.PowerSupplyOptions powerSupplyOptions;
        /// <summary>
        /// Each start or stop step repeats its pin state 40 times so the state is held long enough.
        /// The same 40 is also the watchdog interval in milliseconds, and halved to 20 it is the
        /// pulse length.
        /// </summary>
        private const int I2CStartStopRepeat = 0x28;
        private const uint ClockDivisor = 2500;

        /// <summary>
        /// A new instance is created on each click of the watchdog button; Disconnect stops it but
        /// keeps the instance.
        /// </summary>
        private Timer watchdogTimer;
        private System.ComponentModel.IContainer components;
        private Timer autoOpenTimer;
        private LORREVEXButton connectButton;
        private LORREVEXButton disconnectButton;
        private LORREVEXButton testButton;
        private LORREVEXButton ledTestButton;
        /// <summary>
        /// I2CTest parses uRegTextBox and iRegTextBox as DAC setpoints and writes the ADC readings
        /// into uMonTextBox and iMonTextBox.
        /// </summary>
        private TextBox uMonTextBox;
        private TextBox uRegTextBox;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private LORREVEXButton powerSupplyOffButton;
        private LORREVEXButton powerSupplyOnButton;
        /// <summary>
        /// Shows the last power-supply command: red after off, green after on.
        /// </summary>
        private Led led1;
        private LORREVEXButton startWatchdogButton;
        private Label label5;
        private Label label6;
        private Label label7;
        private Label label8;
        private TextBox iRegTextBox;
        private TextBox iMonTextBox;

        /// <summary>
        /// Only builds the controls; powerSupplyOptions stays unset here, and Connect reads it.
        /// </summary>
        public Debug()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Passes the card name and default name to the Card base before building the controls.
        /// </summary>
        public Debug(Logger logger, Trace trace, PowerSupplyOptions powerSupplyOptions)
            : base(logger, trace, "Debug", new CardParameter { CardName = "Debug", DefaultName = "Debug" })
        {
            this.powerSupplyOptions = powerSupplyOptions;
            this.InitializeComponent();
        }

        /// <summary>
        /// Opens the port unless an open one already exists, then sets bit mode, switches the
        /// supply off and sets the LED pin. With forceReconnect the old port is always closed
        /// first, so the early return for an open port only applies when it is false. A port that
        /// exists but is closed is torn down and recreated.
        /// </summary>
        private void Connect(bool forceReconnect)
        {
            if(forceReconnect)
            {
                this.Disconnect();
            }
            if (this.port != null)
            {
                if (this.port.IsOpen())
                {
                    return;
                }
                this.Disconnect();
            }
            try
            {
                // Because of the Trim, an Ident made only of whitespace is treated like an empty
                // one.
                var ident = this.powerSupplyOptions.Ident.Trim();
                if(ident == string.Empty)
                {
                    ident = "[.*]";
                }
                this.port = new LORREVEX.Framework.Hardware.FtdiHardware(ident, 1, 0x4000);
                this.port.Open();
            }
            catch
            {
                // A failed constructor or Open leaves no port behind: Disconnect runs, then the
                // original exception is rethrown to the button handler, which logs it.
                this.Disconnect();
                throw;
            }
            if (this.port.IsOpen())
            {
                this.Logger.Log(this.GetType().ToString(), Framework.Options.LogLevel.Info, "Port open");
            }

            // Order matters here. Bit mode is set before the first command goes out, the supply is
            // forced off so every new connection starts unpowered, and LedTest then sets the high
            // GPIO byte.
            this.port.SetBitMode();
            this.shutDownPowerSupply(true);
            this.LedTest();
        }

        /// <summary>
        /// Stops the watchdog pulses first, then switches the supply off while the port is still
        /// open, and only then closes and forgets the port. With no port it only stops the timer.
        /// </summary>
        private void Disconnect()
        {
            if (this.watchdogTimer != null)
            {
                this.watchdogTimer.Stop();
            }

            if (this.port != null)
            {
                this.shutDownPowerSupply(true);
                this.port.Close();
                this.port = null;
            }
        }

        /// <summary>
        /// Switches both ways. It sets the low GPIO byte with bit 7 as the only output, driven low
        /// for off (0x00) or high for on (0x80), and flushes at once; for example, switchOff false
        /// sends 0x80, 0x80, 0x80, 0x87. Bits 0 and 1 stay inputs until the next I2C sample sets
        /// direction 0x03 again.
        /// </summary>
        private void shutDownPowerSupply(bool switchOff)
        {
            this.sendBuffer.Add(0x80);

            if(switchOff)
            {
                this.sendBuffer.Add(0x00);
                this.led1.LedType = LedType.Red;
            }
            else
            {
                this.sendBuffer.Add(0x80);
                this.led1.LedType = LedType.Green;
            }

            this.sendBuffer.Add(0x80);

            this.sendBuffer.Add(0x87);

            // Anything already queued in sendBuffer is sent ahead of these bytes, then the buffer
            // is cleared.
            this.port.Send(this.sendBuffer.ToArray());
            this.sendBuffer.Clear();
        }

        /// <summary>
        /// Card teardown: the supply is switched off and the port closed before the base class runs
        /// its own cleanup.
        /// </summary>
        public override void Deinitialize()
        {
            this.Disconnect();
            base.Deinitialize();
        }

        /// <summary>
        /// Calls Connect with forceReconnect true, so each click reopens the port. Failures are
        /// logged at CheckCondition, with the stack trace at Trace level; the other buttons use the
        /// same pattern.
        /// </summary>
        private void ConnectButtonClick(object sender, EventArgs e)
        {
            try
            {
                this.Connect(true);
            }
            catch(Exception ex)
            {
                this.Logger.Log(this.GetType().ToString(), Framework.Options.LogLevel.CheckCondition, ex);
                this.Logger.Log(this.GetType().ToString(), Framework.Options.LogLevel.Trace, ex.StackTrace);
            }
        }

        private void DisconnectButtonClick(object sender, EventArgs e)
        {
            try
            {
                this.Disconnect();
            }
            catch(Exception ex)
            {
                this.Logger.Log(this.GetType().ToString(), Framework.Options.LogLevel.CheckCondition, ex);
                this.Logger.Log(this.GetType().ToString(), Framework.Options.LogLevel.Trace, ex.StackTrace);
            }
        }

        /// <summary>
        /// Sets the high GPIO byte so that only AC3 is an output, driven low, while AC0 to AC2 are
        /// inputs. The flags are fixed, so every call sends 0x82, 0x00, 0x08.
        /// </summary>
        private void LedTest()
        {
            // led 1
            bool ac0Output = false;
            bool ac1Output = false;
            bool ac2Output = false;
            bool ac3Output = true;
            bool ac0High = false;
            bool ac1High = false;
            bool ac2High = false;
            bool ac3High = false;

            byte direction = 0;
            byte value = 0;

            if (ac0Output) direction |= 1;
            if (ac1Output) direction |= 2;
            if (ac2Output) direction |= 4;
            if (ac3Output) direction |= 8;

            if (ac0High) value |= 1;
            if (ac1High) value |= 2;
            if (ac2High) value |= 4;
            if (ac3High) value |= 8;
            
            port.Send(new byte[] { 0x82, value, direction });
        }

        /// <summary>
        /// Writes both DAC setpoints from the text boxes, then reads ADC channels 0 and 1 back into
        /// the monitor boxes; without an open port it does nothing. Each ADC read must follow the
        /// adcConfig call for its channel.
        /// </summary>
        private void I2CTest()
        {
            if (this.port != null && this.port.IsOpen())
            {
                setDac(0, Convert.ToDouble(this.uRegTextBox.Text) / 3.6);
                setDac(1, Convert.ToDouble(this.iRegTextBox.Text));

                adcConfig(0);
                this.uMonTextBox.Text = (getAdcValue() * 3.6).ToString();
                adcConfig(1);
                this.iMonTextBox.Text = getAdcValue().ToString();
                System.Threading.Thread.Sleep(50);
            }
        }

        /// <summary>
        /// One DAC write transaction: address byte 0xC0, then a command byte chosen by channel
        /// (0x40 or 0x42; any other channel sends none), then a 12-bit count in two bytes, then a
        /// stop and a flush.
        /// </summary>
        private void setDac(int channel, double value)
        {
            I2CStart();
            I2CWriteByteManual(0xC0, false);
            switch(channel)
            {
                case 0:
                    I2CWriteByteManual(0x40, false);
                    break;
                case 1:
                    I2CWriteByteManual(0x42, false);
                    break;
            }
            // Counts are value times 819.2, clamped to 0..4095. For example, 2.5 gives 2048, so
            // highPart is 8 and lowByte is 0, and the bytes sent are 0x88 and 0x00. A value of 1.0
            // gives 819.2, so lowByte is 51 and highPart is 3, which makes 819.
            var countsPerUnit = 819.2;
            double counts = (value * countsPerUnit);
            if (counts > 4095.0)
            {
                counts = 4095.0;
            }
            if (counts < 0.0)
            {
                counts = 0.0;
            }
            var lowByte = (byte)(counts % 256);
            var truncatedCounts = (int)counts;
            var highPart = (byte)(truncatedCounts / 256);
            // The first data byte carries the top four count bits ORed with 0x80; the clamp keeps
            // highPart at 15 or less, so it never reaches bit 7.
            I2CWriteByteManual((byte)(0x80 | highPart), false);
            I2CWriteByteManual(lowByte, false);

            I2CStop();
            // Flushes the queued transaction with a reply length of 0, so nothing is read back.
            I2CExecute(0);
            System.Threading.Thread.Sleep(5);
        }

        /// <summary>
        /// Runs one read transaction (address 0xD1 plus two data bytes) and rebuilds a 16-bit value
        /// from 16 pin samples, most significant bit first. I2CWriteReadByteManual queues exactly
        /// 16 read commands, which is why 0x10 bytes are requested.
        /// </summary>
        private double getAdcValue()
        {
            I2CStart();
            I2CWriteReadByteManual(0xD1); // read
            I2CStop();
            var buffer =I2CExecute(0x10);
            int retVal = 0;
            // Bit 0x04 of each sampled byte is the data bit, and sample i lands in bit 15-i. For
            // example, if only buffer[5] has 0x04 set, retVal is 1 << 10 = 1024 and the result is
            // 1024 * 2.4414 / 1000, about 2.50.
            for(int i = 0; i < 0x10; i++)
            {
                if ((buffer[i]  & 0x04) > 0)
                {
                    var valAdd = 1 << (15 - i);
                    retVal |= valAdd;
                }
            }
            return (retVal * 2.4414 / 1000.0);
        }

        /// <summary>
        /// Writes one configuration byte after address 0xD0 to select the channel for the next
        /// getAdcValue. For channels other than 0 and 1, only the address byte is written.
        /// </summary>
        private void adcConfig(int channel)
        {
            I2CStart();
            I2CWriteByteManual(0xD0, false); // write
            switch(channel)
            {
                case 0:
                    // Chan 1 Single-ended
                    I2CWriteByteManual(0x81, false);
                    break;
                case 1:
                    // Chan 2 Single-ended
                    I2CWriteByteManual(0xA1, false);
                    break;
            }
            
            I2CStop();
            I2CExecute(0);
            System.Threading.Thread.Sleep(5);
        }


        /// <summary>
        /// Bit-bangs the body of a read: address byte b with its ACK slot, then two data bytes
        /// clocked in with a 0x81 pin read in the middle of each bit. A master ACK follows the
        /// first byte and SDA is held high as NACK after the second. Each clock period is 200
        /// samples, SCL (bit 0) low for the first half and high for the second, and every sample
        /// goes out as 0x80, value, 0x03. The last period ends at sample 5400 and reading 4 ahead
        /// reaches 5403, which is why the array has 5404 entries.
        /// </summary>
        private void I2CWriteReadByteManual(byte b)
        {
            int clockLookahead = 4;
            int clockPatternLength = (5400 + clockLookahead);

            byte[] clockPattern = new byte[clockPatternLength];
            // bits = 3 sizes the pattern for 27 clock periods: 9 for the address and its ACK, and
            // 18 for the two read bytes with their ACK slots.
            int bits = 3; // 8 bits ad 1 Ack
            for (int k = 0; k < (9 * bits); k++) // 8 bits and ack
            {
                for (int i = (200 * k) + 0; i < (200 * k) + 100; i++)
                {
                    clockPattern[i] = 0; // scl, sda control pins bitmap
                }

                for (int i = (200 * k) + 100; i < (200 * k) + 200; i++)
                {
                    clockPattern[i] = 1;
                }
            }

            // Address bits go out MSB first, one 200-sample period each. Taking the clock from 4
            // samples ahead makes SCL fall 4 samples before each period ends, so SDA changes only
            // while SCL is already low. The entries read ahead are never ones already overwritten.
            int n = 0;
            for (int j = 7; j >= 0; j--)
            {
                if ((b & (1 << j)) > 0)
                {
                    for (int i = (200 * n) + 0; i < (200 * n) + 200; i++)
                    {
                        this.sendBuffer.Add(0x80);
                        clockPattern[i] = (byte)(0x2 | clockPattern[i + (clockLookahead)]);
                        this.sendBuffer.Add(clockPattern[i]);
                        this.sendBuffer.Add(0x03);
                    }
                }
                else
                {
                    for (int i = (200 * n) + 0; i < (200 * n) + 200; i++)
                    {
                        this.sendBuffer.Add(0x80);
                        clockPattern[i] = clockPattern[i + (clockLookahead)];
                        this.sendBuffer.Add(clockPattern[i]);
                        this.sendBuffer.Add(0x03);
                    }
                }
                n++;
            }
            // ACK slot of the address byte: samples 1600 to 1799 use the unshifted clock with SDA
            // driven high.
            for (int i = 1600; i < 1800; i++)
            {
                this.sendBuffer.Add(0x80);
                clockPattern[i] = (byte)(0x2 | clockPattern[i]);
                this.sendBuffer.Add(clockPattern[i]);
                this.sendBuffer.Add(0x03);
            }


            // Each l is one received bit or ACK slot, starting at sample 1800 + 200*l: l 0–7 and
            // 9–16 carry data, 8 is the master ACK with SDA low, and 17 is the final slot with SDA
            // high. Each period is split at its midpoint so the read command sits between the low
            // and high halves.
            for (int l = 0; l < (9 * (bits - 1)); l++) // to leave the last one for read (no ACK)
            {

                if (l == 8)
                {
                    for (int i = 1800 + (200 * l) + 0; i < 1800 + (200 * l) + 100; i++) // to avoid false start or false stop condition
                    {
                        this.sendBuffer.Add(0x80);
                        clockPattern[i] = clockPattern[i + clockLookahead];
                        this.sendBuffer.Add(clockPattern[i]);
                        this.sendBuffer.Add(0x03);
                    }
                }
                else
                {
                    for (int i = 1800 + (200 * l) + 0; i < 1800 + (200 * l) + 100; i++) // to avoid false start or false stop condition
                    {
                        this.sendBuffer.Add(0x80);
                        clockPattern[i] = (byte)(0x2 | clockPattern[i + clockLookahead]);
                        this.sendBuffer.Add(clockPattern[i]);
                        this.sendBuffer.Add(0x03);
                    }
                }

                // Skipping the read at 8 and 17 leaves exactly 16 sampled bytes, the count
                // getAdcValue asks for.
                switch (l)
                {
                    case 8: // ACK after the 8 bits -> not part of the loop
                        break;
                    case 17: // ACK after the last 8 bits -> not part of the loop
                        break;
                    default:
                        this.sendBuffer.Add(0x81); // read ACK on the rising edge
                        break;
                }

                // High half of the period, from 1900 + 200*l up to 2000 + 200*l; the 4-sample
                // lookahead pulls SCL low again at its end.
                if (l == 8)
                {
                    for (int i = 1900 + (200 * l); i < 1800 + (200 * (l + 1)); i++) // to avoid false start or false stop condition
                    {
                        this.sendBuffer.Add(0x80);
                        clockPattern[i] = clockPattern[i + (clockLookahead)];
                        this.sendBuffer.Add(clockPattern[i]);
                        this.sendBuffer.Add(0x03);
                    }
                }
                else
                {
                    for (int i = 1900 + (200 * l); i < 1800 + (200 * (l + 1)); i++) // to avoid false start or false stop condition
                    {
                        this.sendBuffer.Add(0x80);
                        clockPattern[i] = (byte)(0x2 | clockPattern[i + (clockLookahead)]);
                        this.sendBuffer.Add(clockPattern[i]);
                        this.sendBuffer.Add(0x03);
                    }
                }
            }
        }

        /// <summary>
        /// Queues one byte, MSB first, followed by an ACK clock, using the same 200-sample periods
        /// and 4-sample clock lookahead as I2CWriteReadByteManual. readFollow only shrinks the
        /// initialised pattern to 9 periods and drops the trailing low sample; the bit and ACK
        /// periods are the same. With readFollow false a call queues 1800 samples of 3 bytes plus 3
        /// more, which is 5403 bytes.
        /// </summary>
        private void I2CWriteByteManual(byte b, bool readFollow)
        {
            int clockLookahead = 4;
            int clockPatternLength = (5400 + clockLookahead);

            byte[] clockPattern = new byte[clockPatternLength];
            int bits = readFollow ? 1 : 3; // 8 bits ad 1 Ack
            for (int k = 0; k < (9 * bits); k++) // 8 bits and ack
            {
                for (int i = (200 * k) + 0; i < (200 * k) + 100; i++)
                {
                    clockPattern[i] = 0; // scl, sda control pins bitmap
                }

                for (int i = (200 * k) + 100; i < (200 * k) + 200; i++)
                {
                    clockPattern[i] = 1;
                }
            }

            int n = 0;
            for (int j = 7; j >= 0; j--)
            {
                if ((b & (1 << j)) > 0)
                {
                    for (int i = (200 * n) + 0; i < (200 * n) + 200; i++)
                    {
                        this.sendBuffer.Add(0x80);
                        clockPattern[i] = (byte)(0x2 | clockPattern[i + (clockLookahead)]);
                        this.sendBuffer.Add(clockPattern[i]);
                        this.sendBuffer.Add(0x03);
                    }
                }
                else
                {
                    for (int i = (200 * n) + 0; i < (200 * n) + 200; i++)
                    {
                        this.sendBuffer.Add(0x80);
                        clockPattern[i] = clockPattern[i + (clockLookahead)];
                        this.sendBuffer.Add(clockPattern[i]);
                        this.sendBuffer.Add(0x03);
                    }
                }
                n++;
            }
            // n is 8 here, so this covers samples 1600 to 1799 with the unshifted clock and SDA
            // driven high.
            for (int i = 200 * n; i < 200 * (n + 1); i++) // 9th clock: ack/nack
            {
                this.sendBuffer.Add(0x80);
                clockPattern[i] = (byte)(0x2 | clockPattern[i]);
                this.sendBuffer.Add(clockPattern[i]);
                this.sendBuffer.Add(0x03);
            }

            // Leaves both lines low after the ACK clock, so the next byte or the stop starts from
            // SCL and SDA low.
            if (readFollow == false)
            {
                this.sendBuffer.Add(0x80); // to avoid unfully cuted writing the last Ack
                this.sendBuffer.Add(0x00);
                this.sendBuffer.Add(0x03);
            }
        }

        /// <summary>
        /// Start condition in three steps of 40 samples each: both lines high, then SDA low with
        /// SCL high, then both low. SDA falling while SCL is high marks the start, so the order
        /// must stay. It queues 360 bytes and sends nothing itself.
        /// </summary>
        private void I2CStart()
        {
                for (int i = 0; i < I2CStartStopRepeat; i++)
                {
                    this.sendBuffer.Add(0x80);
                    this.sendBuffer.Add(0x03);
                    this.sendBuffer.Add(0x03);
                }

            for (int i = 0; i < I2CStartStopRepeat; i++) // start condition: change data line low
            {
                this.sendBuffer.Add(0x80);
                this.sendBuffer.Add(0x01);
                this.sendBuffer.Add(0x03);
            }

            for (int i = 0; i < I2CStartStopRepeat; i++) // start condition: change clock line low
            {
                this.sendBuffer.Add(0x80);
                this.sendBuffer.Add(0x00);
                this.sendBuffer.Add(0x03);
            }
        }

        /// <summary>
        /// Counterpart of I2CStart, 40 samples per step: both lines low (value 0x00), then SCL high
        /// with SDA low, then both high. SDA rising while SCL is high ends the transaction and
        /// leaves both lines high.
        /// </summary>
        private void I2CStop()
        {
            for (int i = 0; i < I2CStartStopRepeat; i++) // stop condition: change clock line high
            {
                this.sendBuffer.Add(0x80);
                this.sendBuffer.Add(0x00);
                this.sendBuffer.Add(0x03);
            }

            for (int i = 0; i < I2CStartStopRepeat; i++) // stop condition: change data line high
            {
                this.sendBuffer.Add(0x80);
                this.sendBuffer.Add(0x01);
                this.sendBuffer.Add(0x03);
            }

            for (int i = 0; i < I2CStartStopRepeat; i++) // stop condition: hold data and clock line
            {
                this.sendBuffer.Add(0x80);
                this.sendBuffer.Add(0x03);
                this.sendBuffer.Add(0x03);
            }
        }

        private void I2CWriteByte(byte value, bool readFollow)
        {
            this.sendBuffer.Add(0x11); // clock data bytes out
            this.sendBuffer.Add(0x00);
            this.sendBuffer.Add(0x00);
            this.sendBuffer.Add(value);
            this.sendBuffer.Add(0x80);   // receive Ack
            this.sendBuffer.Add(0x02);
            this.sendBuffer.Add(0x01);
            this.sendBuffer.Add(0x27);
            this.sendBuffer.Add(0x00);
            if(readFollow == false)
            {
                this.sendBuffer.Add(0x80); // to avoid unfully cuted writing the last Ack
                this.sendBuffer.Add(0x00);
                this.sendBuffer.Add(0x03);
            }
        }

        /// <summary>
        /// Flush point for a transaction: it appends 0x87, sends the whole buffer in one write and
        /// clears it so the next transaction starts empty, then reads responseLength bytes.
        /// </summary>
        private byte[] I2CExecute(int responseLength)
        {
            this.sendBuffer.Add(0x87); // send answer back immediately
            port.Send(this.sendBuffer.ToArray());
            this.sendBuffer.Clear();

            return this.port.Receive(responseLength, true);
        }

        private void I2CReadByte(bool writeAck)
        {
            this.sendBuffer.Add(0x80); // to avoold unfully cuted writing the last Ack
            this.sendBuffer.Add(0x02);
            this.sendBuffer.Add(0x03);
            this.sendBuffer.Add(0x25);
            this.sendBuffer.Add(0x00);
            this.sendBuffer.Add(0x00);
            this.sendBuffer.Add(0x80);
            this.sendBuffer.Add(0x00);
            this.sendBuffer.Add(0x03);
            if (writeAck) // ack
            {
                this.sendBuffer.Add(0x13); // write Ack 
                this.sendBuffer.Add(0x00);
                this.sendBuffer.Add(0x00);
            }
            else // nack
            {
                this.sendBuffer.Add(0x13); // write Nack 
                this.sendBuffer.Add(0x00);
                this.sendBuffer.Add(0xFF);
            }
        }

        private static void CheckResponse(byte[] readBuffer)
        {
            if (readBuffer[1] != 0xFF)
            {
                throw new Exception("Write configuration string error");
            }
        }

        /// <summary>
        /// Runs I2CTest; parse errors from the text boxes and port failures end up in the log.
        /// </summary>
        private void TestButtonClick(object sender, EventArgs e)
        {
            try
            {
                this.I2CTest();
            }
            catch (Exception ex)
            {
                this.Logger.Log(this.GetType().ToString(), Framework.Options.LogLevel.CheckCondition, ex);
                this.Logger.Log(this.GetType().ToString(), Framework.Options.LogLevel.Trace, ex.StackTrace);
            }
        }

        private void ledTestButton_Click(object sender, EventArgs e)
        {
            try
            {
                this.LedTest();
            }
            catch (Exception ex)
            {
                this.Logger.Log(this.GetType().ToString(), Framework.Options.LogLevel.CheckCondition, ex);
                this.Logger.Log(this.GetType().ToString(), Framework.Options.LogLevel.Trace, ex.StackTrace);
            }
        }

        private void label3_Click(object sender, EventArgs e)
        {
        }

        private void powerSupplyOnButton_Click(object sender, EventArgs e)
        {
            try
            {
                this.shutDownPowerSupply(false);
            }
            catch(Exception ex)
            {
                this.Logger.Log(this.GetType().ToString(), Framework.Options.LogLevel.CheckCondition, ex);
                this.Logger.Log(this.GetType().ToString(), Framework.Options.LogLevel.Trace, ex.StackTrace);
            }
        }

        private void powerSupplyOffButton_Click(object sender, EventArgs e)
        {
            try
            {
                this.shutDownPowerSupply(true);
            }
            catch (Exception ex)
            {
                this.Logger.Log(this.GetType().ToString(), Framework.Options.LogLevel.CheckCondition, ex);
                this.Logger.Log(this.GetType().ToString(), Framework.Options.LogLevel.Trace, ex.StackTrace);
            }
        }

        /// <summary>
        /// Each 40 ms tick drives AC1 low with AC2 high, waits 20 ms, then drives AC1 high, so AC1
        /// carries a 20 ms low pulse per tick. The Windows Forms timer ticks on the UI thread, so
        /// the sleep blocks the UI for that time.
        /// </summary>
        private void watchdogTimer_Tick(object sender, EventArgs e)
        {
            this.SetAcBus(false, false, true, false);
            System.Threading.Thread.Sleep(I2CStartStopRepeat / 2);
            this.SetAcBus(false, true, true, false);
        }

        private void startWatchdogButton_Click(object sender, EventArgs e)
        {
            // Needs a port; otherwise the click does nothing. A watchdog already running is
            // stopped before the new one starts.
            if (this.port == null)
            {
                return;
            }
            if (this.watchdogTimer != null)
            {
                this.watchdogTimer.Stop();
            }
            // The interval reuses I2CStartStopRepeat, so the watchdog ticks every 40 ms.
            this.watchdogTimer = new Timer();
            this.watchdogTimer.Interval = I2CStartStopRepeat;
            this.watchdogTimer.Tick += new EventHandler(this.watchdogTimer_Tick);
            this.watchdogTimer.Start();
        }

        /// <summary>
        /// 0x82 sets the high byte: value first, then direction. The High flags form the value and
        /// the Output flags form the direction. By default AC1–AC3 are outputs driven low.
        /// </summary>
        private void SetAcBus(bool ac0On, bool ac1On, bool ac2On, bool ac3On)
        {
            bool ac0Output = false;
            bool ac1Output = true;
            bool ac2Output = true;
            bool ac3Output = true;
            bool ac0High = false;
            bool ac1High = false;
            bool ac2High = false;
            bool ac3High = false;

            // Turning a pin on sets its value bit. AC0 stays an input even then, so only its value
            // bit changes. Example: SetAcBus(false, true, true, false) sends 0x82, 0x06, 0x0E.
            if(ac0On)
            {
                ac0Output = false;
                ac0High = true;
            }

            if (ac1On)
            {
                ac1Output = true;
                ac1High = true;
            }

            if (ac2On)
            {
                ac2Output = true;
                ac2High = true;
            }

            if (ac3On)
            {
                ac3Output = true;
                ac3High = true;
            }


            byte direction = 0;
            byte value = 0;

            if (ac0Output)
            {
                direction |= 1;
            }
            
            if (ac1Output)
            {
                direction |= 2;
            }
            
            if (ac2Output)
            {
                direction |= 4;
            }
            
            if (ac3Output)
            {
                direction |= 8;
            }

            if (ac0High)
            {
                value |= 1;
            }
            
            if (ac1High)
            {
                value |= 2;
            }
            
            if (ac2High)
            {
                value |= 4;
            }
            
            if (ac3High)
            {
                value |= 8;
            }
            
            port.Send(new byte[] { 0x82, value, direction });
        }

        private void lorrevexButton1_Click(object sender, EventArgs e)
        {
            bool ac0Output = false;
            bool ac1Output = true;
            bool ac2Output = true;
            bool ac3Output = false;
            bool ac0High = false;
            bool ac1High = true;
            bool ac2High = true;
            bool ac3High = false;
            byte direction = 0;
            byte value = 0;

            if (ac0Output)
            {
                direction |= 1;
            }
            
            if (ac1Output)
            {
                direction |= 2;
            }
            
            if (ac2Output)
            {
                direction |= 4;
            }
            
            if (ac3Output)
            {
                direction |= 8;
            }

            if (ac0High)
            {
                value |= 1;
            }
            
            if (ac1High)
            {
                value |= 2;
            }
            
            if (ac2High)
            {
                value |= 4;
            }
            
            if (ac3High)
            {
                value |= 8;
            }
            
            port.Send(new byte[] { 0x82, value, direction });
        }

        /// <summary>
        /// Disposes the designer container, which holds autoOpenTimer, when called with disposing
        /// true, then lets the base class finish.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: it creates every control, places the buttons, the text boxes with
        /// their labels and the LED, and wires each button's Click to its handler. led1 starts red,
        /// matching the off state that Connect enforces.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.autoOpenTimer = new Timer(this.components);
            this.connectButton = new LORREVEXButton();
            this.disconnectButton = new LORREVEXButton();
            this.testButton = new LORREVEXButton();
            this.ledTestButton = new LORREVEXButton();
            this.uMonTextBox = new TextBox();
            this.uRegTextBox = new TextBox();
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.powerSupplyOffButton = new LORREVEXButton();
            this.powerSupplyOnButton = new LORREVEXButton();
            this.led1 = new Led();
            this.startWatchdogButton = new LORREVEXButton();
            this.label5 = new Label();
            this.label6 = new Label();
            this.label7 = new Label();
            this.label8 = new Label();
            this.iRegTextBox = new TextBox();
            this.iMonTextBox = new TextBox();
            this.SuspendLayout();
            // 
            // autoOpenTimer
            // 
            this.autoOpenTimer.Interval = 1000;
            // 
            // connectButton
            // 
            this.connectButton.AllowedTestMode = TestMode.Debug;
            this.connectButton.AllowedUserLevel = UserLevel.Operator;
            this.connectButton.Location = new System.Drawing.Point(12, 12);
            this.connectButton.Name = "connectButton";
            this.connectButton.Size = new System.Drawing.Size(75, 23);
            this.connectButton.TabIndex = 0;
            this.connectButton.TestMode = TestMode.Debug;
            this.connectButton.Text = "Connect";
            this.connectButton.UserLevel = UserLevel.Operator;
            this.connectButton.UseVisualStyleBackColor = true;
            this.connectButton.Click += new EventHandler(this.ConnectButtonClick);
            // 
            // disconnectButton
            // 
            this.disconnectButton.AllowedTestMode = TestMode.Debug;
            this.disconnectButton.AllowedUserLevel = UserLevel.Operator;
            this.disconnectButton.Location = new System.Drawing.Point(12, 41);
            this.disconnectButton.Name = "disconnectButton";
            this.disconnectButton.Size = new System.Drawing.Size(75, 23);
            this.disconnectButton.TabIndex = 1;
            this.disconnectButton.TestMode = TestMode.Debug;
            this.disconnectButton.Text = "Disconnect";
            this.disconnectButton.UserLevel = UserLevel.Operator;
            this.disconnectButton.UseVisualStyleBackColor = true;
            this.disconnectButton.Click += new EventHandler(this.DisconnectButtonClick);
            // 
            // testButton
            // 
            this.testButton.AllowedTestMode = TestMode.Debug;
            this.testButton.AllowedUserLevel = UserLevel.Operator;
            this.testButton.Location = new System.Drawing.Point(12, 267);
            this.testButton.Name = "testButton";
            this.testButton.Size = new System.Drawing.Size(75, 23);
            this.testButton.TabIndex = 2;
            this.testButton.TestMode = TestMode.Debug;
            this.testButton.Text = "Test";
            this.testButton.UserLevel = UserLevel.Operator;
            this.testButton.UseVisualStyleBackColor = true;
            this.testButton.Click += new EventHandler(this.TestButtonClick);
            // 
            // ledTestButton
            // 
            this.ledTestButton.AllowedTestMode = TestMode.Debug;
            this.ledTestButton.AllowedUserLevel = UserLevel.Operator;
            this.ledTestButton.Location = new System.Drawing.Point(104, 12);
            this.ledTestButton.Name = "ledTestButton";
            this.ledTestButton.Size = new System.Drawing.Size(75, 23);
            this.ledTestButton.TabIndex = 3;
            this.ledTestButton.TestMode = TestMode.Debug;
            this.ledTestButton.Text = "LED Test";
            this.ledTestButton.UserLevel = UserLevel.Operator;
            this.ledTestButton.UseVisualStyleBackColor = true;
            this.ledTestButton.Click += new EventHandler(this.ledTestButton_Click);
            // 
            // uMonTextBox
            // 
            this.uMonTextBox.Location = new System.Drawing.Point(12, 233);
            this.uMonTextBox.Name = "uMonTextBox";
            this.uMonTextBox.Size = new System.Drawing.Size(51, 20);
            this.uMonTextBox.TabIndex = 4;
            // 
            // uRegTextBox
            // 
            this.uRegTextBox.Location = new System.Drawing.Point(12, 187);
            this.uRegTextBox.Name = "uRegTextBox";
            this.uRegTextBox.Size = new System.Drawing.Size(51, 20);
            this.uRegTextBox.TabIndex = 5;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(69, 189);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(14, 13);
            this.label1.TabIndex = 6;
            this.label1.Text = "V";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(69, 236);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(14, 13);
            this.label2.TabIndex = 7;
            this.label2.Text = "V";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(9, 171);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(35, 13);
            this.label3.TabIndex = 8;
            this.label3.Text = "UReg";
            this.label3.Click += new EventHandler(this.label3_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(9, 217);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(36, 13);
            this.label4.TabIndex = 9;
            this.label4.Text = "UMon";
            // 
            // powerSupplyOffButton
            // 
            this.powerSupplyOffButton.AllowedTestMode = TestMode.Debug;
            this.powerSupplyOffButton.AllowedUserLevel = UserLevel.Operator;
            this.powerSupplyOffButton.Location = new System.Drawing.Point(12, 118);
            this.powerSupplyOffButton.Name = "powerSupplyOffButton";
            this.powerSupplyOffButton.Size = new System.Drawing.Size(75, 23);
            this.powerSupplyOffButton.TabIndex = 10;
            this.powerSupplyOffButton.TestMode = TestMode.Debug;
            this.powerSupplyOffButton.Text = "OFF";
            this.powerSupplyOffButton.UserLevel = UserLevel.Operator;
            this.powerSupplyOffButton.UseVisualStyleBackColor = true;
            this.powerSupplyOffButton.Click += new EventHandler(this.powerSupplyOffButton_Click);
            // 
            // powerSupplyOnButton
            // 
            this.powerSupplyOnButton.AllowedTestMode = TestMode.Debug;
            this.powerSupplyOnButton.AllowedUserLevel = UserLevel.Operator;
            this.powerSupplyOnButton.Location = new System.Drawing.Point(12, 88);
            this.powerSupplyOnButton.Name = "powerSupplyOnButton";
            this.powerSupplyOnButton.Size = new System.Drawing.Size(75, 23);
            this.powerSupplyOnButton.TabIndex = 11;
            this.powerSupplyOnButton.TestMode = TestMode.Debug;
            this.powerSupplyOnButton.Text = "ON";
            this.powerSupplyOnButton.UserLevel = UserLevel.Operator;
            this.powerSupplyOnButton.UseVisualStyleBackColor = true;
            this.powerSupplyOnButton.Click += new EventHandler(this.powerSupplyOnButton_Click);
            // 
            // led1
            // 
            this.led1.LedType = LedType.Red;
            this.led1.Location = new System.Drawing.Point(134, 91);
            this.led1.Name = "led1";
            this.led1.Size = new System.Drawing.Size(16, 16);
            this.led1.TabIndex = 12;
            this.led1.Text = "led1";
            // 
            // startWatchdogButton
            // 
            this.startWatchdogButton.AllowedTestMode = TestMode.Debug;
            this.startWatchdogButton.AllowedUserLevel = UserLevel.Operator;
            this.startWatchdogButton.Location = new System.Drawing.Point(104, 41);
            this.startWatchdogButton.Name = "startWatchdogButton";
            this.startWatchdogButton.Size = new System.Drawing.Size(75, 23);
            this.startWatchdogButton.TabIndex = 13;
            this.startWatchdogButton.TestMode = TestMode.Debug;
            this.startWatchdogButton.Text = "Watchdog";
            this.startWatchdogButton.UserLevel = UserLevel.Operator;
            this.startWatchdogButton.UseVisualStyleBackColor = true;
            this.startWatchdogButton.Click += new EventHandler(this.startWatchdogButton_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(101, 217);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(31, 13);
            this.label5.TabIndex = 19;
            this.label5.Text = "IMon";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(101, 171);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(30, 13);
            this.label6.TabIndex = 18;
            this.label6.Text = "IReg";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(161, 236);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(14, 13);
            this.label7.TabIndex = 17;
            this.label7.Text = "V";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(161, 189);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(14, 13);
            this.label8.TabIndex = 16;
            this.label8.Text = "V";
            // 
            // iRegTextBox
            // 
            this.iRegTextBox.Location = new System.Drawing.Point(104, 187);
            this.iRegTextBox.Name = "iRegTextBox";
            this.iRegTextBox.Size = new System.Drawing.Size(51, 20);
            this.iRegTextBox.TabIndex = 15;
            // 
            // iMonTextBox
            // 
            this.iMonTextBox.Location = new System.Drawing.Point(104, 233);
            this.iMonTextBox.Name = "iMonTextBox";
            this.iMonTextBox.Size = new System.Drawing.Size(51, 20);
            this.iMonTextBox.TabIndex = 14;
            // 
            // Debug
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScroll = true;
            this.AutoScrollMinSize = new System.Drawing.Size(400, 300);
            this.ClientSize = new System.Drawing.Size(423, 302);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.iRegTextBox);
            this.Controls.Add(this.iMonTextBox);
            this.Controls.Add(this.startWatchdogButton);
            this.Controls.Add(this.led1);
            this.Controls.Add(this.powerSupplyOnButton);
            this.Controls.Add(this.powerSupplyOffButton);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.uRegTextBox);
            this.Controls.Add(this.uMonTextBox);
            this.Controls.Add(this.ledTestButton);
            this.Controls.Add(this.testButton);
            this.Controls.Add(this.disconnectButton);
            this.Controls.Add(this.connectButton);
            this.Name = "Debug";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
