// Stand-in for the LORREVEX framework's FTDI port, which can't be had, and no module can be
// attached here: the port runs the MPSSE commands the program sends against a simulated
// power-supply module (SimulatedModule.cs).
using System;
using System.Collections.Generic;

namespace LORREVEX.Framework.Hardware
{
    public class FtdiHardware
    {
        /// <summary>The bit mode in which the MPSSE commands run.</summary>
        private const byte MpsseMode = 2;

        private readonly string ident;
        private readonly Queue<byte> responses = new Queue<byte>();
        private SimulatedModule module;
        private bool isOpen;
        private byte bitMode;

        public FtdiHardware(string ident, byte interfaceNumber, int bufferSize)
        {
            this.ident = ident;
        }

        public FtdiHardware(string ident, byte interfaceNumber, int bufferSize, int readTimeout, int writeTimeout,
            int latencyTimer)
            : this(ident, interfaceNumber, bufferSize)
        {
        }

        /// <summary>Opens the module that answers to the ident.</summary>
        public void Open()
        {
            module = SimulatedModule.Get(ident);
            module.LoadEeprom();
            bitMode = 0;
            isOpen = true;
        }

        public void Close()
        {
            isOpen = false;
            responses.Clear();
        }

        public bool IsOpen()
        {
            return isOpen;
        }

        /// <summary>Mode 0 resets the port, mode 2 is MPSSE.</summary>
        public void SetBitMode(byte mode = MpsseMode, byte mask = 0)
        {
            RequireOpen();
            bitMode = mode;
        }

        /// <summary>
        /// Runs the commands in order: 0x80 value direction sets the low pins, 0x81 reads them and
        /// queues one response byte, 0x82 value direction sets the high pins (LED and watchdog,
        /// which the simulated module has not), 0x87 sends the responses at once.
        /// </summary>
        public void Send(byte[] buffer, int timeout = 0)
        {
            RequireOpen();
            if (bitMode != MpsseMode)
                throw new InvalidOperationException("The port is not in MPSSE mode.");
            int index = 0;
            while (index < buffer.Length)
            {
                byte command = buffer[index++];
                switch (command)
                {
                    case 0x80:
                        module.SetLowByte(buffer[index], buffer[index + 1]);
                        index += 2;
                        break;
                    case 0x81:
                        responses.Enqueue(module.ReadLowByte());
                        break;
                    case 0x82:
                        index += 2;
                        break;
                    case 0x87:
                        break;
                    default:
                        throw new NotSupportedException("MPSSE command 0x" + command.ToString("X2") + " is not simulated.");
                }
            }
        }

        /// <summary>Hands back the next count response bytes; fewer than count is a timeout.</summary>
        public byte[] Receive(int count, bool wait, int timeout = 0)
        {
            RequireOpen();
            if (responses.Count < count)
                throw new TimeoutException(count + " response bytes expected, " + responses.Count + " received.");
            var result = new byte[count];
            for (int index = 0; index < count; index++)
                result[index] = responses.Dequeue();
            return result;
        }

        public string GetSerialNumber()
        {
            RequireOpen();
            return module.SerialNumber;
        }

        private void RequireOpen()
        {
            if (!isOpen)
                throw new InvalidOperationException("The port " + ident + " is not open.");
        }
    }
}
