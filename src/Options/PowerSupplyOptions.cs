/*
 * Holds settings for up to ten power supplies: a container keeps a fixed array of per-device
 * option objects plus its own identity, title, device count and language text. The constructor
 * fills every array slot, so callers can read any slot without null checks. The ten numbered
 * properties are shortcuts onto the same array slots and are hidden from XML serialization, so
 * each device is written once, through the array.
 */
using System;
using System.Xml.Serialization;
using LORREVEX.Framework.Options;

namespace LORREVEX.Options
{
    /// <summary>
    /// Per-device settings: only Ident is given a value here, so the other strings start as null
    /// and the numbers and flags start at zero or false.
    /// </summary>
    public class PowerSupplyDeviceOptions : CardParameter
    {
        public decimal Voltage { get; set; }
        public decimal Current { get; set; }
        public string Ident { get; set; }
        public bool Active { get; set; }
		/// <summary>
		/// Output values and limits are kept as text, separately from the decimal Voltage and
		/// Current.
		/// </summary>
		public string OutputVoltage { get; set; }
		public string OutputCurrent { get; set; }
		public string VoltageLimit { get; set; }
		public string CurrentLimit { get; set; }
		public bool UseCalValues { get; set; }
		public double DataLoggingTimeSpan { get; set; }

        public PowerSupplyDeviceOptions() : base()
        {
            Ident = string.Empty;
        } 
    }

    [Serializable]
    public class PowerSupplyOptions
    {
        /// <summary>
        /// Fixed size of the device array; the numbered properties cover exactly indices 0 to 9, so
        /// changing this also means adding or removing those properties.
        /// </summary>
        public const int MaxCount = 10;

        public PowerSupplyOptions()
        {
            // Two devices are in use by default; Count is not checked against MaxCount here.
            Count = 2;
            Ident = string.Empty;
            Title = string.Empty;
            PowerSupplyDeviceOptions = new PowerSupplyDeviceOptions[MaxCount];
            for (int index = 0; index < MaxCount; index++)
            {
                PowerSupplyDeviceOptions[index] = new PowerSupplyDeviceOptions();
            }
        }
        /// <summary>
        /// Replacing this array with a shorter one makes the numbered properties past its end throw
        /// IndexOutOfRangeException.
        /// </summary>
        public PowerSupplyDeviceOptions[] PowerSupplyDeviceOptions { get; set; }

        /// <summary>
        /// Reads and writes slot 0 directly, so a change made here is seen through the array and
        /// the reverse.
        /// </summary>
        [XmlIgnore]
        public PowerSupplyDeviceOptions PowerSupplyDeviceOptions0
        {
            get { return PowerSupplyDeviceOptions[0]; }
            set { PowerSupplyDeviceOptions[0] = value; }
        }
        [XmlIgnore]
        public PowerSupplyDeviceOptions PowerSupplyDeviceOptions1
        {
            get { return PowerSupplyDeviceOptions[1]; }
            set { PowerSupplyDeviceOptions[1] = value; }
        }

        [XmlIgnore]
        public PowerSupplyDeviceOptions PowerSupplyDeviceOptions2
        {
            get { return PowerSupplyDeviceOptions[2]; }
            set { PowerSupplyDeviceOptions[2] = value; }
        }
        [XmlIgnore]
        public PowerSupplyDeviceOptions PowerSupplyDeviceOptions3
        {
            get { return PowerSupplyDeviceOptions[3]; }
            set { PowerSupplyDeviceOptions[3] = value; }
        }
        [XmlIgnore]
        public PowerSupplyDeviceOptions PowerSupplyDeviceOptions4
        {
            get { return PowerSupplyDeviceOptions[4]; }
            set { PowerSupplyDeviceOptions[4] = value; }
        }
        [XmlIgnore]
        public PowerSupplyDeviceOptions PowerSupplyDeviceOptions5
        {
            get { return PowerSupplyDeviceOptions[5]; }
            set { PowerSupplyDeviceOptions[5] = value; }
        }
        [XmlIgnore]
        public PowerSupplyDeviceOptions PowerSupplyDeviceOptions6
        {
            get { return PowerSupplyDeviceOptions[6]; }
            set { PowerSupplyDeviceOptions[6] = value; }
        }
        [XmlIgnore]
        public PowerSupplyDeviceOptions PowerSupplyDeviceOptions7
        {
            get { return PowerSupplyDeviceOptions[7]; }
            set { PowerSupplyDeviceOptions[7] = value; }
        }
        [XmlIgnore]
        public PowerSupplyDeviceOptions PowerSupplyDeviceOptions8
        {
            get { return PowerSupplyDeviceOptions[8]; }
            set { PowerSupplyDeviceOptions[8] = value; }
        }
        [XmlIgnore]
        public PowerSupplyDeviceOptions PowerSupplyDeviceOptions9
        {
            get { return PowerSupplyDeviceOptions[9]; }
            set { PowerSupplyDeviceOptions[9] = value; }
        }
        public string Ident { get; set; }
        public string Title { get; set; }
        public int Count { get; set; }

        /// <summary>
        /// Left null by the constructor, unlike Ident and Title.
        /// </summary>
        public string LanguageSettings { get; set; }
    }
}
