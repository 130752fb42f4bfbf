// Simulated power-supply module behind the FtdiHardware stand-in (no module can be attached
// here). Its I2C bus is bit-banged on the low pins: bit 0 SCL, bit 1 SDA from the port, bit 2 SDA
// read back, bit 7 the output enable. On the bus: a 24Cxx-style EEPROM (0xA0), an MCP4728-style
// DAC (0xC0) and an MCP3422-style ADC (0xD0). The analog side: DAC channel n drives monitor n
// through the output stage while the output is enabled, and ADC channel n sees monitor n through
// the input divider.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace LORREVEX.Framework.Hardware
{
    internal class SimulatedModule
    {
        private const int EepromAddress = 0xA0;
        private const int DacAddress = 0xC0;
        private const int AdcAddress = 0xD0;
        private const int GeneralCallAddress = 0x00;
        private const double DacReference = 2.048;
        /// <summary>The output stage: 0 to 2.05 V from the DAC give 0 to 5 V.</summary>
        private const double OutputStageGain = 2.439;
        private const double AdcInputDivider = 4.9075;

        private enum BusState
        {
            Idle,
            Address,
            Write,
            Read,
        }

        private static readonly Dictionary<string, SimulatedModule> Modules = new Dictionary<string, SimulatedModule>();

        private readonly string eepromFileName;
        private readonly byte[] eeprom = new byte[256];
        private int eepromPointer;
        private bool eepromChanged;

        private readonly byte[] dacHigh = new byte[4];
        private readonly byte[] dacLow = new byte[4];
        private readonly byte[] dacEepromHigh = new byte[4];
        private readonly byte[] dacEepromLow = new byte[4];
        private readonly double[] dacOutput = new double[4];
        private int dacChannel;
        private bool dacUploadNow;
        private byte dacNextHigh;

        private byte adcConfiguration;
        private int adcCode;

        private byte lowValue;
        private bool scl = true;
        private bool sda = true;
        private bool outputEnabled;

        private BusState state;
        private int bitCount;
        private int shift;
        private bool slaveSda = true;
        private bool masterAck;
        private int target;
        private bool reading;
        private int byteIndex;
        private byte sendByte;

        private SimulatedModule(string ident)
        {
            SerialNumber = Regex.Replace(ident, "[^A-Za-z0-9]", "");
            if (SerialNumber.Length == 0)
                SerialNumber = "SIM0000";
            eepromFileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, SerialNumber + ".eeprom");
        }

        public string SerialNumber { get; private set; }

        /// <summary>One module per ident in the process.</summary>
        public static SimulatedModule Get(string ident)
        {
            SimulatedModule module;
            if (!Modules.TryGetValue(ident, out module))
            {
                module = new SimulatedModule(ident);
                Modules.Add(ident, module);
            }
            return module;
        }

        /// <summary>The EEPROM image is kept in a file beside the program; without one it is erased.</summary>
        public void LoadEeprom()
        {
            if (File.Exists(eepromFileName))
                Array.Copy(File.ReadAllBytes(eepromFileName), eeprom, eeprom.Length);
            else
                for (int index = 0; index < eeprom.Length; index++)
                    eeprom[index] = 0xFF;
        }

        /// <summary>
        /// An input pin floats high. Where SCL and SDA change together, SCL changes first.
        /// </summary>
        public void SetLowByte(byte value, byte direction)
        {
            lowValue = value;
            if ((direction & 0x80) != 0)
                outputEnabled = (value & 0x80) != 0;
            bool newScl = (direction & 0x01) == 0 || (value & 0x01) != 0;
            bool newSda = (direction & 0x02) == 0 || (value & 0x02) != 0;
            if (newScl != scl)
            {
                scl = newScl;
                if (scl)
                    ClockRising();
                else
                    ClockFalling();
            }
            if (newSda != sda)
            {
                sda = newSda;
                if (scl && sda)
                    Stop();
                else if (scl)
                    Start();
            }
        }

        /// <summary>Bit 2 reads the bus: the port's SDA and the addressed slave's.</summary>
        public byte ReadLowByte()
        {
            return (byte)((lowValue & ~0x04) | (BusSda ? 0x04 : 0));
        }

        private bool BusSda
        {
            get { return sda && slaveSda; }
        }

        private void Start()
        {
            state = BusState.Address;
            bitCount = 0;
            shift = 0;
            slaveSda = true;
        }

        private void Stop()
        {
            state = BusState.Idle;
            slaveSda = true;
            if (eepromChanged)
            {
                File.WriteAllBytes(eepromFileName, eeprom);
                eepromChanged = false;
            }
        }

        /// <summary>A slave samples SDA while SCL rises; bitCount counts the clocks of a byte.</summary>
        private void ClockRising()
        {
            if (state == BusState.Idle)
                return;
            if (bitCount < 8)
            {
                if (state != BusState.Read)
                    shift = (shift << 1) | (BusSda ? 1 : 0);
            }
            else if (state == BusState.Read)
            {
                masterAck = !BusSda;
            }
            bitCount++;
        }

        /// <summary>A slave changes its SDA after SCL falls.</summary>
        private void ClockFalling()
        {
            if (state == BusState.Idle)
                return;
            if (bitCount == 8)
            {
                // The ninth clock: the slave acknowledges what it received, or releases SDA for
                // the master's acknowledge.
                slaveSda = state == BusState.Read || !Receive((byte)shift);
            }
            else if (bitCount == 9)
            {
                bitCount = 0;
                shift = 0;
                if (state == BusState.Address)
                    state = reading ? BusState.Read : BusState.Write;
                if (state == BusState.Read && (masterAck || byteIndex == 0))
                {
                    sendByte = Transmit();
                    slaveSda = (sendByte & 0x80) != 0;
                }
                else
                {
                    slaveSda = true;
                    if (state == BusState.Read)
                        state = BusState.Idle;
                }
            }
            else if (state == BusState.Read && bitCount > 0)
            {
                slaveSda = (sendByte & (0x80 >> bitCount)) != 0;
            }
        }

        /// <summary>Takes the address or a data byte; returns whether it is acknowledged.</summary>
        private bool Receive(byte value)
        {
            if (state == BusState.Address)
            {
                target = value & 0xFE;
                reading = (value & 0x01) != 0;
                byteIndex = 0;
                masterAck = false;
                if (target == EepromAddress || target == DacAddress || target == AdcAddress
                    || (target == GeneralCallAddress && !reading))
                    return true;
                state = BusState.Idle;
                return false;
            }
            switch (target)
            {
                case EepromAddress:
                    // The first byte is the word address, the next are stored from there on.
                    if (byteIndex == 0)
                    {
                        eepromPointer = value;
                    }
                    else
                    {
                        eeprom[eepromPointer] = value;
                        eepromPointer = (eepromPointer + 1) & 0xFF;
                        eepromChanged = true;
                    }
                    break;
                case DacAddress:
                    WriteDac(value);
                    break;
                case AdcAddress:
                    adcConfiguration = value;
                    break;
                case GeneralCallAddress:
                    // Software update: every output takes its register.
                    if (value == 0x08)
                        for (int channel = 0; channel < 4; channel++)
                            UpdateDacOutput(channel);
                    break;
            }
            byteIndex++;
            return true;
        }

        /// <summary>
        /// Multi-write: 0x40 | channel &lt;&lt; 1 | UDAC, then VREF/PD/gain with D11..D8, then D7..D0.
        /// Without UDAC the output follows at once.
        /// </summary>
        private void WriteDac(byte value)
        {
            switch (byteIndex % 3)
            {
                case 0:
                    dacChannel = (value & 0xF8) == 0x40 ? (value >> 1) & 0x03 : -1;
                    dacUploadNow = (value & 0x01) == 0;
                    break;
                case 1:
                    dacNextHigh = value;
                    break;
                case 2:
                    if (dacChannel < 0)
                        break;
                    dacHigh[dacChannel] = dacNextHigh;
                    dacLow[dacChannel] = value;
                    if (dacUploadNow)
                        UpdateDacOutput(dacChannel);
                    break;
            }
        }

        private void UpdateDacOutput(int channel)
        {
            int code = ((dacHigh[channel] & 0x0F) << 8) | dacLow[channel];
            double gain = (dacHigh[channel] & 0x10) != 0 ? 2 : 1;
            dacOutput[channel] = DacReference * code / 4096 * gain;
        }

        /// <summary>The next byte that the addressed slave sends.</summary>
        private byte Transmit()
        {
            int index = byteIndex++;
            switch (target)
            {
                case EepromAddress:
                    byte value = eeprom[eepromPointer];
                    eepromPointer = (eepromPointer + 1) & 0xFF;
                    return value;
                case DacAddress:
                    // Per channel: status, register (VREF/PD/gain with D11..D8, D7..D0), then the
                    // status and the EEPROM copy.
                    int channel = (index / 6) % 4;
                    byte status = (byte)(0xC0 | (channel << 4));
                    switch (index % 6)
                    {
                        case 1: return dacHigh[channel];
                        case 2: return dacLow[channel];
                        case 4: return dacEepromHigh[channel];
                        case 5: return dacEepromLow[channel];
                        default: return status;
                    }
                case AdcAddress:
                    // The signed code, high byte first, then the configuration with RDY clear.
                    if (index == 0)
                    {
                        adcCode = Convert();
                        return (byte)(adcCode >> 8);
                    }
                    if (index == 1)
                        return (byte)adcCode;
                    return (byte)(adcConfiguration & 0x7F);
                default:
                    return 0xFF;
            }
        }

        /// <summary>12 bits, 1 mV a count at gain 1; the channel in bits 6..5, the gain in bits 1..0.</summary>
        private int Convert()
        {
            int channel = (adcConfiguration >> 5) & 0x03;
            int gain = 1 << (adcConfiguration & 0x03);
            double monitor = outputEnabled && channel < 2 ? dacOutput[channel] * OutputStageGain : 0;
            int code = (int)Math.Floor(monitor / AdcInputDivider * gain * 1000);
            return Math.Max(-2048, Math.Min(2047, code));
        }
    }
}
