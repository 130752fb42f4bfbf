/*
 * Drives a power supply through a USB interface opened with FtdiHardware. Pins written with 0x80
 * groups carry a shutdown line and a bit-banged I2C bus to a two-channel DAC (voltage and current
 * set points, checked by readback), an ADC (measured voltage and current) and an EEPROM holding
 * calibration doubles; pins written with 0x82 groups carry a toggling watchdog output and an LED.
 * Every I2C helper appends 3-byte pin groups, built from the cached adValue and adDirection, to
 * the shared _sendBuffer, and I2CExecute flushes them and returns one byte per 0x81 read marker
 * queued. The constructor parses ranges, sets up controls and meters and connects; the watchdog
 * timer then loads calibration on its third and fourth ticks and enables On, while the poll timer
 * reads both ADC channels. Power is switched from the buttons, the UReg/IReg properties or the
 * string-named SetValue, GetValue and SetEvent calls, and Deinitialize ends with an orderly
 * shutdown.
 */
#region

using LORREVEX.Framework;
using LORREVEX.Framework.Hardware;
using LORREVEX.Framework.Options;
using LORREVEX.Framework.Tools;
using LORREVEX.Framework.Forms;
using LORREVEX.Options;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using LORREVEX.Properties;
using System.Drawing;
using LORREVEX.Framework.Logger;
using Range=LORREVEX.Framework.Options.Range;

#endregion

namespace LORREVEX.Forms
{
  /// <summary>
  /// Power supply class
  /// </summary>
  public partial class PowerSupply : LORREVEX.Framework.Forms.Card
  {
    #region enums

    /// <summary>
    /// Control event
    /// </summary>
    public enum ControlEvents
    {
        /// <summary>PowerOn</summary>
        PowerOn,
        /// <summary>PowerOff</summary>
        PowerOff,
        /// <summary>DataLoggingOn</summary>
        DataLoggingOn,
        /// <summary>DataLoggingOff</summary>
        DataLoggingOff,
    }

    /// <summary>
    /// Get Value
    /// </summary>
    public enum MeasurementValues
    {
        Umon,
        Imon,

        UmonDataLogging,
        UaimDataLogging,
        ImonDataLogging,

        SerialNumber,
    }

    /// <summary>
    /// Get Signal
    /// </summary>
    public enum Settings
    {
        Ureg,
        Ireg,
    }

    #endregion

    #region private constants

    /// <summary>
    /// Each level of a start or stop condition is queued this many times in a row, so I2CStart and
    /// I2CStop each add 3 × 40 = 120 groups of 3 bytes, 360 bytes in all, holding every level for
    /// 40 writes.
    /// </summary>
    private const int I2CStartStopRepeat = 40;

    #endregion

    #region private Datas

    private IContainer components = null;
    private LORREVEX.Framework.Controls.LORREVEXButton onButton;
    public Framework.Visualization.AnalogOutputControl aimVoltageOutputControl;
    public Framework.Visualization.AnalogOutputControl aimCurrentOutputControl;
    private LORREVEX.Framework.Controls.LORREVEXButton offButton;
    private PictureBox onOffpictureBox;
    private GroupBox aimSettingsGroupBox;
    private GroupBox currentValuesGroupBox;
    private Framework.Visualization.AnalogInputControl currentCurrentInputControl;
    private Framework.Visualization.AnalogInputControl currentVoltageInputControl;
    private SplitContainer splitContainer1;
    private System.Windows.Forms.Timer watchdogTimer;
    private System.Windows.Forms.Timer GetPowerSupplyTimer;
    /// <summary>
    /// Pending pin bytes shared by Connect, ShutDownPowerSupply and all I2C helpers; nothing leaves
    /// until ShutDownPowerSupply or I2CExecute sends the whole list and clears it, so a new
    /// sequence must not be started while another is half built.
    /// </summary>
    private readonly List<byte> _sendBuffer = new List<byte>();
    /// <summary>
    /// Null whenever no device is open; Disconnect and SwitchUsbInterfaceOff reset it, and most
    /// hardware paths test it before touching the device.
    /// </summary>
    private FtdiHardware port;
    /// <summary>
    /// Cached direction and level bytes for the pins written with 0x82 groups; Led and SetAcBus
    /// change only their own bits and resend the whole byte, so bits last set by the other method
    /// are kept.
    /// </summary>
    private byte acDirection, acValue;
    /// <summary>
    /// Cached direction and level bytes for the pins written with 0x80 groups. Bit 7 of adValue is
    /// the line ShutDownPowerSupply drives; the I2C helpers keep the upper nibble (&amp; 0xF0) and
    /// replace only bits 0 and 1, so I2C traffic leaves that line as it was.
    /// </summary>
    private byte adDirection, adValue;
    /// <summary>
    /// Flipped on every watchdog tick and written to AC bit 1, giving an output that changes level
    /// once per tick while the timer runs.
    /// </summary>
    private bool watchdog = true;
    /// <summary>
    /// True only between a completed PowerOn and the next PowerOff; UReg and IReg write the DAC
    /// only while it is set, and the poll tick blinks the LED only while it is set.
    /// </summary>
    private bool isOn;
    private readonly PowerSupplyDeviceOptions powerSupplyDeviceOptions;
    /// <summary>
    /// Set to the selected range divided by 5: a set point equal to the selected range maps to 5
    /// before calibration, and an ADC value of 5 maps back to the full range.
    /// </summary>
    private readonly double voltageFactor;
    private readonly double currentFactor;
    /// <summary>
    /// Parsed from the option strings by CheckDoubleValue; the selected values size the ranges,
    /// meters and DAC/ADC scaling, while the limits only cap the aim controls' Maximum.
    /// </summary>
    private readonly double selectedCurrent;
    private readonly double selectedVoltage;
    private readonly double currentLimit;
    private readonly double voltageLimit;
    public double MeasuredVoltage;
    public double MeasuredCurrent;
    private bool ledOn;
    /// <summary>
    /// Counts the first watchdog ticks up to 3; its value picks the tick on which output and then
    /// input calibration are read.
    /// </summary>
    private int watchdogCounter;
    /// <summary>
    /// Becomes true on the fourth watchdog tick, after input calibration is read; until then
    /// PowerOn does nothing and the LED does not blink.
    /// </summary>
    private bool watchdogInitFinished;
    /// <summary>
    /// Gain 1 and offset 0 are an identity mapping, used until calibration is loaded from the
    /// EEPROM.
    /// </summary>
    private double uRegGain = 1, iRegGain = 1, uMonGain = 1, iMonGain = 1;
    private double uRegOffset, iRegOffset, uMonOffset, iMonOffset;
    /// <summary>
    /// Integer part of the double read from the EEPROM done-flag addresses in WatchdogTick.
    /// </summary>
    public int ModuleCalInputDone;
    public int ModuleCalOutputDone;

    #region addresses
    /// <summary>
    /// EEPROM word addresses of the calibration doubles; each value takes 8 bytes and the addresses
    /// are 16 apart, so neighbouring entries do not overlap.
    /// </summary>
    public byte UregGainAddress
    {
      get { return 0; }
    }
    public byte UregOffsetAddress
    {
      get { return 16; }
    }
    public byte IregGainAddress
    {
      get { return 32; }
    }
    public byte IregOffsetAddress
    {
      get { return 48; }
    }
    public byte UmonGainAddress
    {
      get { return 64; }
    }
    public byte UmonOffsetAddress
    {
      get { return 80; }
    }
    public byte ImonGainAddress
    {
      get { return 96; }
    }
    public byte ImonOffsetAddress
    {
      get { return 112; }
    }
    public byte ModuleCalInputDoneAddress
    {
        get { return 128; }
    }
    public byte ModuleCalOutputDoneAddress
    {
        get { return 144; }
    }
    #endregion

    /// <summary>
    /// The selected ranges; the scale ends below round them up to a power of two for the analog
    /// meters.
    /// </summary>
    private readonly double maxVoltageScale;
    private readonly double maxCurrentScale;
    private double currentScaleEnd;
    private double voltageScaleEnd;
    /// <summary>
    /// Set points last requested through UReg and IReg; each setter reads the other one, and
    /// GetPowerSupply logs uReg beside the measurement.
    /// </summary>
    private decimal uReg;
    private decimal iReg;
    /// <summary>
    /// Set true only at the end of the full constructor, so StateChanged events raised while the
    /// controls are configured there neither write the options nor reach the hardware.
    /// </summary>
    private readonly bool initFinished = false;

    /// <summary>
    /// Strings are looked up by key and follow the thread's current UI culture, which the
    /// constructor may change.
    /// </summary>
    private ResourceManager rm = new ResourceManager("LORREVEX.PowerSupplyStrings",
        typeof(Bramerio).Assembly);

    /// <summary>
    /// Guards the one-time work of the fourth watchdog tick; cleared after it runs, so later ticks
    /// only toggle the watchdog output.
    /// </summary>
    private bool enableSingleActionAfterInit = true;

    #endregion

    #region constructors

    /// <summary>
    /// Builds the controls only: no port is opened, no meters or data logging are created, no timer
    /// is started and initFinished stays false.
    /// </summary>
    public PowerSupply()
    {
      isOn = false;
      powerSupplyDeviceOptions = new PowerSupplyDeviceOptions();

      InitializeComponent();
    }

    /// <summary>
    /// Erstellt ein neues <code> PowerSupply </code> Objekt.
    /// </summary>
    /// <param name="logger">Logger, der verwendet wird</param>
    /// <param name="trace">Tracer, der verwendet wird</param>
    /// <param name="instance">Instanznummer des Geräts</param>
    /// <param name="powerSupplyDeviceOptions">Parameter des Cards</param>
    public PowerSupply(Logger logger, LORREVEX.Framework.Forms.Trace trace, int instance,
      PowerSupplyDeviceOptions powerSupplyDeviceOptions, BramerioOptionsData bramerioOptionsData)
      : base(logger, trace, powerSupplyDeviceOptions.CardName + instance, powerSupplyDeviceOptions.CardName + " settings",
        instance, powerSupplyDeviceOptions)
    {
      this.powerSupplyDeviceOptions = powerSupplyDeviceOptions;

        // instance is zero-based, so instance 0 gets the suffix 1.
        powerSupplyDeviceOptions.DefaultName = rm.GetString("strPowerSupply") + " " + (instance + 1);

      // An empty CardName falls back to DefaultName before any title or meter name below is built
      // from it.
      if (powerSupplyDeviceOptions.CardName == string.Empty)
        powerSupplyDeviceOptions.CardName = powerSupplyDeviceOptions.DefaultName;

        // The UI culture is set before InitializeComponent because ApplyResources there and the
        // later rm lookups read it; any other setting leaves the thread's culture unchanged.
        if (bramerioOptionsData.PowerSupplyOptions.LanguageSettings == "deutsch")
        Thread.CurrentThread.CurrentUICulture = new CultureInfo("de");

        if (bramerioOptionsData.PowerSupplyOptions.LanguageSettings == "english")
        Thread.CurrentThread.CurrentUICulture = new CultureInfo("en");

      // The option values are strings; a value CheckDoubleValue cannot parse throws here and
      // aborts construction.
      selectedCurrent = CheckDoubleValue(powerSupplyDeviceOptions.OutputCurrent);
      selectedVoltage = CheckDoubleValue(powerSupplyDeviceOptions.OutputVoltage);

      currentLimit = CheckDoubleValue(powerSupplyDeviceOptions.CurrentLimit);
      voltageLimit = CheckDoubleValue(powerSupplyDeviceOptions.VoltageLimit);

      Text = powerSupplyDeviceOptions.CardName + " " + rm.GetString("strSettingsLowerCase");
      TabText = powerSupplyDeviceOptions.CardName + " " + rm.GetString("strSettingsLowerCase");

      InitializeComponent();

      CurrentVoltageAnalogMeter = new AnalogMeter(Logger, powerSupplyDeviceOptions.CardName + " AnalogVoltageMeter" + instance,
        powerSupplyDeviceOptions.CardName + " " + rm.GetString("strVoltageLowerCase"), instance);

      CurrentCurrentAnalogMeter = new AnalogMeter(Logger, powerSupplyDeviceOptions.CardName + " AnalgoCurrentMeter" + instance,
        powerSupplyDeviceOptions.CardName + " " + rm.GetString("strCurrentLowerCase"), instance);

      CurrentVoltageAnalogMeter.Text = powerSupplyDeviceOptions.CardName + " " + rm.GetString("strVoltageLowerCase");
      CurrentVoltageAnalogMeter.TabText = powerSupplyDeviceOptions.CardName + " " + rm.GetString("strVoltageLowerCase");

      CurrentCurrentAnalogMeter.Text = powerSupplyDeviceOptions.CardName + " " + rm.GetString("strCurrentLowerCase");
      CurrentCurrentAnalogMeter.TabText = powerSupplyDeviceOptions.CardName + " " + rm.GetString("strCurrentLowerCase");

      maxVoltageScale = selectedVoltage;
      // Rounds the range up to a power of two: 24 V gives log2 24 ≈ 4.58, ceiling 5, so the scale
      // ends at 32 V. A selected voltage of 0 gives Log = -Infinity and a scale end of 0.
      voltageScaleEnd = Math.Pow(2, Math.Ceiling(Math.Log(maxVoltageScale, 2)));

      CurrentVoltageAnalogMeter.SetValue(0, voltageScaleEnd, 0, "V", "0.0", "0.0", 8, "0.000");
      CurrentVoltageAnalogMeter.SetCaption(rm.GetString("strVoltage"));

      // Tick count shrinks per volt as the scale grows: a 32 V end falls in the < 64 branch and
      // gets 32 / 2 = 16 ticks, an 8 V end gets 8 × 2 = 16.
      int voltageScaleTicks;
      if (voltageScaleEnd < 8)
        voltageScaleTicks = (int)(voltageScaleEnd * 4);
      else if (voltageScaleEnd < 16)
        voltageScaleTicks = (int)(voltageScaleEnd * 2);
      else if (voltageScaleEnd < 32)
        voltageScaleTicks = (int)(voltageScaleEnd);
      else if (voltageScaleEnd < 64)
        voltageScaleTicks = (int)(voltageScaleEnd / 2);
      else if (voltageScaleEnd < 128)
        voltageScaleTicks = (int)(voltageScaleEnd / 4);
      else if (voltageScaleEnd < 256)
        voltageScaleTicks = (int)(voltageScaleEnd / 8);
      else
        voltageScaleTicks = (int)(voltageScaleEnd / 16);

      CurrentVoltageAnalogMeter.SetScaleTicks(voltageScaleTicks);

      maxCurrentScale = selectedCurrent;
      // Same rounding for current: 3 A gives a scale end of 4 A, and 4 < 8 gives 4 × 4 = 16 ticks;
      // unlike voltage, every end from 128 up is divided by 8.
      currentScaleEnd = Math.Pow(2, Math.Ceiling(Math.Log(maxCurrentScale, 2)));

      CurrentCurrentAnalogMeter.SetValue(0, currentScaleEnd, 0, "A", "0.0", "0.0", 8, "0.000");
      CurrentCurrentAnalogMeter.SetCaption(rm.GetString("strCurrent"));

      int currentScaleTicks;
      if (currentScaleEnd < 8)
        currentScaleTicks = (int)(currentScaleEnd * 4);
      else if (currentScaleEnd < 16)
        currentScaleTicks = (int)(currentScaleEnd * 2);
      else if (currentScaleEnd < 32)
        currentScaleTicks = (int)(currentScaleEnd);
      else if (currentScaleEnd < 64)
        currentScaleTicks = (int)(currentScaleEnd / 2);
      else if (currentScaleEnd < 128)
        currentScaleTicks = (int)(currentScaleEnd / 4);
      else
        currentScaleTicks = (int)(currentScaleEnd / 8);

      CurrentCurrentAnalogMeter.SetScaleTicks(currentScaleTicks);

      voltageFactor = selectedVoltage / 5;

      // Each analog control gets one range whose Maximum is the selected value, chosen with
      // RangeIndex 0; the aim control's own Maximum is set separately from the limit.
      aimVoltageOutputControl.Ranges = new[]
                                 {
                                    new Range
                                     {
                                        Name =
                                          selectedVoltage.ToString() + " Volt",
                                        Maximum = selectedVoltage,
                                        Unit = "V",
                                     }
                                 };
      aimVoltageOutputControl.RangeIndex = 0;

      // The settable maximum comes from VoltageLimit, not from the selected range that the DAC
      // scaling uses.
      aimVoltageOutputControl.Maximum = (decimal)voltageLimit;

      currentVoltageInputControl.Ranges = new[]
                                    {
                                        new Range
                                            {
                                              Name =
                                                selectedVoltage.ToString() +
                                                " Volt",
                                              Maximum = selectedVoltage,
                                              Unit = "V"
                                            }
                                    };
      currentVoltageInputControl.RangeIndex = 0;

      currentFactor = selectedCurrent / 5;
      aimCurrentOutputControl.Ranges = new[]
                                 {
                                    new Range
                                     {
                                        Name =
                                          selectedCurrent.ToString() + " Amperre",
                                        Maximum = selectedCurrent,
                                        Unit = "A",
                                     }
                                 };
      aimCurrentOutputControl.RangeIndex = 0;
      aimCurrentOutputControl.Maximum = (decimal)currentLimit;

      currentCurrentInputControl.Ranges = new[]
                                    {
                                        new Range
                                            {
                                              Name =
                                                selectedCurrent.ToString() +
                                                " Amperre",
                                              Maximum = selectedCurrent,
                                              Unit = "A"
                                            }
                                    };
      currentCurrentInputControl.RangeIndex = 0;
      // A stored set point above the limit is clamped and written back into the options, so the
      // clamped value is what is kept; a value at or below the limit is used as it is.
      if (powerSupplyDeviceOptions.Voltage > aimVoltageOutputControl.Maximum)
      {
        powerSupplyDeviceOptions.Voltage = aimVoltageOutputControl.Maximum;
        aimVoltageOutputControl.Value = powerSupplyDeviceOptions.Voltage;
      }
      else aimVoltageOutputControl.Value = powerSupplyDeviceOptions.Voltage;

      if (powerSupplyDeviceOptions.Current > aimCurrentOutputControl.Maximum)
      {
        powerSupplyDeviceOptions.Current = aimCurrentOutputControl.Maximum;
        aimCurrentOutputControl.Value = powerSupplyDeviceOptions.Current;
      }
      else aimCurrentOutputControl.Value = powerSupplyDeviceOptions.Current;

      aimVoltageOutputControl.Comment = rm.GetString("strVoltage");
      aimCurrentOutputControl.Comment = rm.GetString("strCurrent");
      currentVoltageInputControl.Comment = rm.GetString("strVoltage");
      currentCurrentInputControl.Comment = rm.GetString("strCurrent");

      onOffpictureBox.Image = Resources.green_off_16;

      try
      {
        // Replaces the designer's 800 ms so the start-up ticks come quickly; WatchdogTick later
        // sets 500 and then 800.
        watchdogTimer.Interval = 100;
        // A failed Connect is only logged: the card is still built, port stays null, and the paths
        // that test port do nothing.
        Connect(false);
      }
      catch (Exception exception)
      {
        Logger.Log(GetType().ToString(), LogLevel.Exception, exception);
        Logger.Log(GetType().ToString(), LogLevel.Debug, exception.StackTrace);
      }

      // DataLogging gets the selected voltage and current as its ranges; GetPowerSupply feeds it
      // one sample per poll tick.
      DataLogging = new DataLogging(logger, trace, powerSupplyDeviceOptions.CardName + "DataLogging" + instance,
        powerSupplyDeviceOptions.CardName + " " + rm.GetString("strDataLoggingLowerCase"),
        instance, new CardParameter
        {
            CardName = powerSupplyDeviceOptions.CardName + " " + rm.GetString("strDataLoggingLowerCase"),
            DefaultName = powerSupplyDeviceOptions.CardName + " " + rm.GetString("strDataLoggingLowerCase")
        },
        rm, selectedVoltage, selectedCurrent, powerSupplyDeviceOptions.DataLoggingTimeSpan);

      // From here on the aim controls' StateChanged handlers write through to UReg, IReg and the
      // options.
      initFinished = true;
      // The poll timer starts even if Connect failed; its tick does nothing while port is null.
      GetPowerSupplyTimer.Enabled = true;

      isOn = false;
      // Both buttons stay disabled until the fourth watchdog tick enables On.
      offButton.Enabled = false;
      onButton.Enabled = false;
    }

    #endregion

    #region Properties

    public AnalogMeter CurrentVoltageAnalogMeter
    {
      get; private set;
    }

    public AnalogMeter CurrentCurrentAnalogMeter
    {
      get; private set;
    }

    public DataLogging DataLogging
    {
        get;
        private set;
    }
    #endregion

    #region Form Methods

    private void OnButtonClick(object sender, EventArgs e)
    {
      // Does nothing without a port or for an inactive card; PowerOn itself also waits for
      // watchdogInitFinished.
      if (port != null && powerSupplyDeviceOptions.Active) PowerOn();
    }

    /// <summary>
    /// Releases the shutdown line before the DAC is written, then takes the set points from the aim
    /// controls. If a DAC readback fails, SetPowerSupply has already run PowerOff(false), which
    /// sets isOn false and enables On, and stopped the watchdog before throwing; the exception is
    /// logged here and the button and isOn lines below are skipped.
    /// </summary>
    public void PowerOn()
    {
      try
      {
          if (watchdogInitFinished)
          {
              ShutDownPowerSupply(false);
              onOffpictureBox.Image = Resources.green_on_16;

              uReg = aimVoltageOutputControl.Value;
              iReg = aimCurrentOutputControl.Value;
              SetPowerSupply((double)UReg, (double)IReg);
              onButton.Enabled = false;
              offButton.Enabled = true;
              isOn = true;
          }
      }
      catch (Exception exception)
      {
        Logger.Log(GetType().ToString(), LogLevel.Exception, exception);
        Logger.Log(GetType().ToString(), LogLevel.Debug, exception.StackTrace);
      }
    }

    /// <summary>
    /// Schaltet das Netzteil aus.
    /// </summary>
    private void OffButtonClick(object sender, EventArgs e)
    {
      if (port != null)
        PowerOff(true);
    }

    /// <summary>
    /// Drives the shutdown line first, then zeroes both DAC channels if asked; setAimToZero changes
    /// only the DAC, not UReg, IReg or the aim controls, so a later PowerOn applies the displayed
    /// set points again. Blinking stops because the poll tick toggles the LED only while isOn.
    /// </summary>
    public void PowerOff(bool setAimToZero)
    {
      try
      {
        ShutDownPowerSupply(true);
        onOffpictureBox.Image = Resources.green_off_16;
        if (setAimToZero)
          SetPowerSupply(0, 0);
        offButton.Enabled = false;
        onButton.Enabled = true;
        Led(true);
        isOn = false;
      }
      catch (Exception exception)
      {
        Logger.Log(GetType().ToString(), LogLevel.Exception, exception);
        Logger.Log(GetType().ToString(), LogLevel.Debug, exception.StackTrace);
      }
    }

    #endregion

    #region Methodes

    /// <summary>
    /// Does nothing for an inactive card. With a port already open it returns without setting
    /// anything up again unless forceReconnect is set; a leftover closed port is dropped first.
    /// </summary>
    private void Connect(bool forceReconnect)
    {
      if (powerSupplyDeviceOptions.Active)
      {
        if (forceReconnect) Disconnect();

        if (port != null)
        {
          if (port.IsOpen())
            return;
          Disconnect();
        }

        try
        {
          string ident = powerSupplyDeviceOptions.Ident.Trim();
          // An empty Ident is replaced by a pattern string before being passed to FtdiHardware.
          if (ident == string.Empty) ident = "[.*]";
          port = new FtdiHardware(ident, 1, 16384, 500, 1000, 3000);
          port.Open();
        }
        catch
        {
          // The half-built port is closed and nulled before the exception goes on to the caller.
          Disconnect();
          throw;
        }

        if (port.IsOpen())
          Logger.Log(GetType().ToString(), LogLevel.Info, "Port open");

        // Bit mode is reset and then set to mode 2 before any pin bytes are sent.
        port.SetBitMode(0, 0);
        port.SetBitMode(2, 0);

        // These six bytes only queue two groups; they go out together with the shutdown group in
        // the ShutDownPowerSupply call below, which sends and clears the whole buffer.
        _sendBuffer.Add(0x80);
        _sendBuffer.Add(0x00);
        _sendBuffer.Add(0x03 | 0x80);
        _sendBuffer.Add(0x80 | 0x02);
        _sendBuffer.Add(0x00);
        _sendBuffer.Add(0x07);

        // Start-up order: supply held in shutdown, LED set, then the watchdog timer starts
        // toggling its output.
        ShutDownPowerSupply(true);
        Led(true);
        watchdogTimer.Start();
      }
    }

    /// <summary>
    /// Stops both timers before closing so no tick runs against the closed port; unlike
    /// SwitchUsbInterfaceOff it sends no pin changes.
    /// </summary>
    private void Disconnect()
    {
      if (port != null)
      {
        watchdogTimer.Stop();
        GetPowerSupplyTimer.Stop();
        port.Close();
        port = null;
      }
    }

    /// <summary>
    /// Zeroes the DAC, then stops both timers so neither the watchdog nor the LED blink changes
    /// pins afterwards, sets the LED to its off level, drives the shutdown line and closes the
    /// port.
    /// </summary>
    private void SwitchUsbInterfaceOff()
    {
      if (port != null)
      {
        // A failed DAC write is logged, so the timers are still stopped and the port closed.
        try
        {
          SetPowerSupply(0, 0);
        }
        catch (Exception exception)
        {
          Logger.Log(GetType().ToString(), LogLevel.Exception, exception);
          Logger.Log(GetType().ToString(), LogLevel.Debug, exception.StackTrace);
        }
        watchdogTimer.Stop();
        GetPowerSupplyTimer.Stop();
        Led(false);
        ShutDownPowerSupply(true);
        port.Close();
        port = null;
      }
    }

    /// <summary>
    /// Makes bit 3 an output; ac3On clears the bit and false sets it, so the on state is a low
    /// level.
    /// </summary>
    private void Led(bool ac3On)
    {
      acDirection |= 0x08;

      if (!ac3On)
        acValue |= 0x08;
      else
        acValue &= 0xF7;

      // Sent on its own, so I2C bytes pending in _sendBuffer are not sent with it.
      port.Send(new[] { (byte)0x82, acValue, acDirection }, 0);
    }

    /// <summary>
    /// Makes bit 0 an input and bits 1 and 2 outputs; each flag sets or clears its level bit, and
    /// bit 3 stays as Led last left it.
    /// </summary>
    private void SetAcBus(bool ac0On, bool ac1On, bool ac2On)
    {
      acDirection &= 0xFE;
      acDirection |= 0x02;
      acDirection |= 0x04;

      if (ac0On)
        acValue |= 0x01;
      else
        acValue &= 0xFE;

      if (ac1On)
        acValue |= 0x02;
      else
        acValue &= 0xFD;

      if (ac2On)
        acValue |= 0x04;
      else
        acValue &= 0xFB;

      port.Send(new[] { (byte)0x82, acValue, acDirection }, 0);
    }

    /// <summary>
    /// Clears bit 7 of adValue for switchOff and sets it otherwise, and makes bits 0, 1 and 7
    /// outputs. The group is appended after anything already queued, such as Connect's first
    /// groups, and the buffer is emptied after sending.
    /// </summary>
    private void ShutDownPowerSupply(bool switchOff)
    {
      _sendBuffer.Add(0x80);
      if (switchOff)
      {
        adValue &= 0x7F;
        _sendBuffer.Add(adValue);
      }
      else
      {
        adValue |= 0x80;
        _sendBuffer.Add(adValue);
      }
      adDirection |= 0x83;
      _sendBuffer.Add(adDirection);
      _sendBuffer.Add(0x87);
      port.Send(_sendBuffer.ToArray(), 0);
      _sendBuffer.Clear();
    }

    public override void Deinitialize()
    {
      SwitchUsbInterfaceOff();
      base.Deinitialize();
    }

    /// <summary>
    /// Converts set points to DAC input: with 24 V selected (factor 4.8), gain 1 and offset 0, 12 V
    /// becomes 2.5, which WriteDac turns into code 1025. Only the voltage is clamped at 0 here;
    /// WriteDac clamps both to 0–4095. On a readback mismatch the supply is shut down without
    /// zeroing and the watchdog stops before the exception is thrown.
    /// </summary>
    private void SetPowerSupply(double voltage, double current)
    {
      if (port != null)
      {
        if (port.IsOpen())
        {
          double voltageRaw = uRegGain * (voltage / voltageFactor) + uRegOffset;
          if (voltageRaw < 0) voltageRaw = 0;
          if (!SetDac(0, voltageRaw))
          {
            PowerOff(false);
            watchdogTimer.Stop();
            throw new Exception("DAC-Output channel 0 (voltage channel) update failed!");
          }

          double currentRaw = iRegGain * (current / currentFactor) + iRegOffset;
          if (!SetDac(1, currentRaw))
          {
            PowerOff(false);
            watchdogTimer.Stop();
            throw new Exception("DAC-Output channel 1 (current channel) update failed!");
          }
        }
      }
    }

    /// <summary>
    /// Each channel needs its own AdcConfig before GetAdcValue. Example: a raw 2.4538 with identity
    /// calibration and 24 V selected gives 2.4538 × 4.8 ≈ 11.78 V, which then goes to the input
    /// control, data logging and the meter.
    /// </summary>
    private void GetPowerSupply()
    {
      if (port != null)
      {
        if (port.IsOpen())
        {
          AdcConfig(0);
          double voltageRaw = GetAdcValue();

          AdcConfig(1);
          double currentRaw = GetAdcValue();

          MeasuredVoltage = (uMonGain * voltageRaw + uMonOffset) * voltageFactor;
          MeasuredCurrent = (iMonGain * currentRaw + iMonOffset) * currentFactor;

          currentVoltageInputControl.Value = MeasuredVoltage;
          currentCurrentInputControl.Value = MeasuredCurrent;

          DataLogging.SetData(MeasuredVoltage, (double)UReg, MeasuredCurrent);

          CurrentVoltageAnalogMeter.SetValue(MeasuredVoltage, voltageScaleEnd, 0,
            "V", "0.0", "0.0", 8, "0.000");
          CurrentCurrentAnalogMeter.SetValue(MeasuredCurrent, currentScaleEnd, 0,
            "A", "0.0", "0.0", 8, "0.000");

        }
      }
    }

    /// <summary>
    /// Repeats a one-byte address write and samples its acknowledge until the sampled bit reads 0
    /// or 5000 ms pass; subtracting TickCount values still gives the elapsed time when the counter
    /// wraps. Returns false on timeout.
    /// </summary>
    public bool EepromCheckWriteEnd(byte b)
    {
      bool value;
      int ticks = Environment.TickCount;
      do
      {
        I2CStart();
        I2CWriteByteManualReadAck(b);
        I2CStop();
        byte[] arr = I2CExecute(1);
        value = GetValueFromDigits(arr, 0, 1) == 0;
      }
      while (!value && (Environment.TickCount - ticks < 5000));

      return value;
    }

    public void WriteEeprom(double value, byte eepromWordAddress)
    {
      byte[] valueBytes = BitConverter.GetBytes(value);
      if (!EepromCheckWriteEnd(0xa0))
        throw new Exception("EEPROM write timeout 1");
      I2CStart();
      I2CWriteByteManual(0xa0, false);
      I2CWriteByteManual(eepromWordAddress, false);
      for (int i = 0; i < valueBytes.Length; i++)
        I2CWriteByteManual(valueBytes[i], false);
      I2CStop();
      I2CExecute(0);
    }

    /// <summary>
    /// Sets the word address with no data and no stop, so the I2CStart at the head of ReadEeprom
    /// acts as a repeated start; it has to be followed by ReadEeprom.
    /// </summary>
    public void WriteAddressEeprom(byte eepromWordAddress)
    {
      if (!EepromCheckWriteEnd(0xa0))
          throw new Exception("EEPROM write timeout 2");
      I2CStart();
      I2CWriteByteManual(0xa0, false);
      I2CWriteByteManual(eepromWordAddress, false);
      I2CExecute(0);
    }

    /// <summary>
    /// Reads 8 bytes from the current word address: 64 sampled bits come back, and each group of 8
    /// is turned MSB first into one byte of the double.
    /// </summary>
    public double ReadEeprom()
    {
      I2CStart();
      I2CWriteReadMultipleBytesManual(0xa1, 8);
      I2CStop();
      byte[] result = I2CExecute(8 * 8);
      byte[] val = new byte[8];

      for (int i = 0; i < 8; i++)
      {
        // Never above 255 because only 8 samples are combined.
        val[i] = Convert.ToByte(GetValueFromDigits(result, i * 8, 8));
      }

      return BitConverter.ToDouble(val, 0);
    }

    /// <summary>
    /// Used for every calibration value and done flag read in WatchdogTick.
    /// </summary>
    public double GetEepromValue(byte writeAddress)
    {
      WriteAddressEeprom(writeAddress);
      return ReadEeprom();
    }

    /// <summary>
    /// Writes the channel, latches it with the general-call transaction, then reads 12 bytes back.
    /// Channel 0's 12-bit value is taken from bits 12–23 of the 96 sampled bits and channel 1's
    /// from bits 60–71. Succeeds only when the readback equals the integer part of the clamped code
    /// WriteDac returned; any other channel leaves the readback at 0.
    /// </summary>
    private bool SetDac(int channel, double value)
    {
      var valueRaw = WriteDac(channel, value);

      I2CGeneralCallSoftwareUpdate();

      I2CStart();
      I2CWriteReadMultipleBytesManual(0xc1, 12);
      I2CStop();

      byte[] outVal = I2CExecute(96);
      int valueReadback = 0;
      switch (channel)
      {
        case 0:
          valueReadback = GetValueFromDigits(outVal, 12, 12);
          break;

        case 1:
          valueReadback = GetValueFromDigits(outVal, 60, 12);
          break;
      }

      return valueReadback == (int)valueRaw;
    }

    private double WriteDac(int channel, double value)
    {
      I2CStart();
      I2CWriteByteManual(0xc0, false);

      switch (channel)
      {
        case 0:
          I2CWriteByteManual(0x41, false);
          break;

        case 1:
          I2CWriteByteManual(0x43, false);
          break;
      }

      // 2.5 / 0.999 / 2 × 819.2 ≈ 1025.0; the result is clamped to the 12-bit range 0–4095.
      double valueRaw = value / 0.999 / 2 * 819.2;
      if (valueRaw > 4095) valueRaw = 4095;
      if (valueRaw < 0) valueRaw = 0;

      // Splits the code into a low byte and a high nibble: 1025 gives ch0 = 1 and ch1 = 4, sent as
      // 0x94 then 0x01. Since the code is at most 4095, ch1 is at most 15 and fits beside 0x90.
      byte ch0 = (byte)(valueRaw % 256);
      int temp = (int)valueRaw;
      byte ch1 = (byte)(temp / 256);

      I2CWriteByteManual((byte)(0x90 | ch1), false);
      I2CWriteByteManual(ch0, false);
      I2CStop();

      I2CExecute(0);

      return valueRaw;
    }

    /// <summary>
    /// Builds an integer MSB first from dataLength response bytes starting at index startBit, using
    /// bit 0x04 of each byte as one data bit: three bytes with that bit set, clear, set give 0b101
    /// = 5. The array must hold startBit + dataLength bytes.
    /// </summary>
    private static int GetValueFromDigits(byte[] result, int startBit, int dataLength)
    {
      int val = 0;

      for (int i = 0; i < dataLength; i++)
      {
        if ((result[startBit + i] & 0x04) > 0)
        {
          int dataBit = 1 << ((dataLength - 1) - i);
          val |= dataBit;
        }
      }

      return val;
    }

    /// <summary>
    /// Selects the ADC channel with one byte after the address; only channels 0 and 1 send that
    /// byte.
    /// </summary>
    private void AdcConfig(int channel)
    {
      I2CStart();
      I2CWriteByteManual(0xd0, false);

      switch (channel)
      {
        case 0:
          I2CWriteByteManual(0x80, false);
          break;
        case 1:
          I2CWriteByteManual(0xa0, false);
          break;
      }

      I2CStop();
      I2CExecute(0);
    }

    /// <summary>
    /// The first of the 16 sampled bits is the sign and the next 15 the magnitude, MSB first. A set
    /// sign with magnitude 32668 becomes 32768 − 32668 = 100 and then −100. The count is scaled by
    /// 4.9 × 0.001 / 0.998472, so 500 gives about 2.4538.
    /// </summary>
    private double GetAdcValue()
    {
      int sign = 1;

      I2CStart();
      I2CWriteReadByteManual(0xd1);
      I2CStop();
      byte[] result = I2CExecute(16);

      int val = 0;
      for (int i = 0; i < 16; i++)
      {
        if (i == 0)
        {
          if ((result[0] & 0x04) > 0) sign = -1;
        }
        else
        {
          if ((result[i] & 0x04) > 0)
          {
            int dataBit = 1 << ((16 - 1) - i);
            val |= dataBit;
          }
        }
      }

      if (sign == -1) val = 32768 - val;

      return (sign * val) * 4.9 * 0.001 / 0.998472;
    }

    /// <summary>
    /// Queues three levels, each 40 times: bits 0 and 1 high, then bit 1 low with bit 0 high, then
    /// both low. Bit 1 falls while bit 0 is high, the I2C start condition with bit 0 as clock and
    /// bit 1 as data; direction keeps both bits as outputs throughout.
    /// </summary>
    private void I2CStart()
    {
      for (int i = 0; i < I2CStartStopRepeat; i++)
      {
        _sendBuffer.Add(0x80);
        _sendBuffer.Add((byte)((adValue & 0xF0) | 3));
        _sendBuffer.Add((byte)((adDirection & 0xF0) | 3));
      }

      for (int i = 0; i < I2CStartStopRepeat; i++)
      {
        _sendBuffer.Add(0x80);
        _sendBuffer.Add((byte)((adValue & 0xF0) | 1));
        _sendBuffer.Add((byte)((adDirection & 0xF0) | 3));
      }

      for (int i = 0; i < I2CStartStopRepeat; i++)
      {
        _sendBuffer.Add(0x80);
        _sendBuffer.Add((byte)((adValue & 0xF0) | 0));
        _sendBuffer.Add((byte)((adDirection & 0xF0) | 3));
      }
    }

    /// <summary>
    /// Reverse of I2CStart: both low, bit 0 high, then both high, so bit 1 rises while bit 0 is
    /// high.
    /// </summary>
    private void I2CStop()
    {
      for (int i = 0; i < I2CStartStopRepeat; i++)
      {
        _sendBuffer.Add(0x80);
        _sendBuffer.Add((byte)((adValue & 0xF0) | 0));
        _sendBuffer.Add((byte)((adDirection & 0xF0) | 3));
      }

      for (int i = 0; i < I2CStartStopRepeat; i++)
      {
        _sendBuffer.Add(0x80);
        _sendBuffer.Add((byte)((adValue & 0xF0) | 1));
        _sendBuffer.Add((byte)((adDirection & 0xF0) | 3));
      }

      for (int i = 0; i < I2CStartStopRepeat; i++)
      {
        _sendBuffer.Add(0x80);
        _sendBuffer.Add((byte)((adValue & 0xF0) | 3));
        _sendBuffer.Add((byte)((adDirection & 0xF0) | 3));
      }
    }

    /// <summary>
    /// Appends 0x87, sends and clears the buffer, then receives responseLength bytes. Callers pass
    /// the number of 0x81 read markers they queued since the last flush, e.g. 96 for SetDac's
    /// 12-byte readback and 0 for plain writes.
    /// </summary>
    private byte[] I2CExecute(int responseLength)
    {
      _sendBuffer.Add(0x87);
      port.Send(_sendBuffer.ToArray(), 0);
      _sendBuffer.Clear();
      return port.Receive(responseLength, true, 0);
    }

    /// <summary>
    /// Sends b like I2CWriteByteManual, then after the ninth slot queues one 0x81 marker and a low
    /// group; EepromCheckWriteEnd receives that one byte and reads it as the acknowledge.
    /// </summary>
    private void I2CWriteByteManualReadAck(byte b)
    {
      // Template of 200 groups per bit slot, bit 0 low for the first 100 and high for the next
      // 100; the 4 spare entries let data[j + 4] be read at the end of the last slot.
      byte[] data = new byte[9 * 3 * 200 + 4];
      int numberOfBits = 3;
      for (int i = 0; i < 9 * numberOfBits; i++)
      {
        for (int j = 200 * i; j < 100 + 200 * i; j++)
          data[j] = (byte)(adValue & 0xF0);
        for (int j = 100 + 200 * i; j < 200 * (i + 1); j++)
          data[j] = (byte)((adValue & 0xF0) | 0x01);
      }
      int ctr = 0;
      for (int i = 7; i >= 0; i--)
      {
        if ((b & (1 << i)) > 0)
        {
          for (int j = 200 * (ctr); j < 200 * (ctr + 1); j++)
          {
            _sendBuffer.Add(0x80);
            data[j] = (byte)((adValue & 0xF0) | 0x02 | data[j + 4]);
            _sendBuffer.Add(data[j]);
            _sendBuffer.Add((byte)((adDirection & 0xF0) | 3));
          }
        }
        else
        {
          for (int j = 200 * (ctr); j < 200 * (ctr + 1); j++)
          {
            _sendBuffer.Add(0x80);
            data[j] = (byte)((adValue & 0xF0) | 0 | data[j + 4]);
            _sendBuffer.Add(data[j]);
            _sendBuffer.Add((byte)((adDirection & 0xF0) | 3));
          }
        }
        ctr++;
      }
      // ack
      for (int j = 200 * (ctr); j < 200 * (ctr + 1); j++)
      {
        _sendBuffer.Add(0x80);
        data[j] = (byte)((adValue & 0xF0) | 0x02 | data[j]);
        _sendBuffer.Add(data[j]);
        _sendBuffer.Add((byte)((adDirection & 0xF0) | 3));
      }
      // read
      _sendBuffer.Add(0x81);
      _sendBuffer.Add(0x80);
      _sendBuffer.Add((byte)((adValue & 0xF0) | 0));
      _sendBuffer.Add((byte)((adDirection & 0xF0) | 3));
    }

    /// <summary>
    /// Sends one byte MSB first as 8 slots of 200 groups (600 bytes per slot), then a ninth slot
    /// with bit 1 high whose level is not read. Bit 1 carries the data; bit 0 is taken from the
    /// template 4 groups ahead, so within a slot it rises at group 96 and falls at 196, 4 groups
    /// before bit 1 may change at the slot boundary. readFollow only shortens the template and
    /// drops the final low group.
    /// </summary>
    private void I2CWriteByteManual(byte b, bool readFollow)
    {
      byte[] data = new byte[9 * 3 * 200 + 4];
      int numberOfBits;
      if (readFollow)
        numberOfBits = 1;
      else
        numberOfBits = 3;
      for (int i = 0; i < 9 * numberOfBits; i++)
      {
        for (int j = 200 * i; j < 100 + 200 * i; j++)
          data[j] = (byte)(adValue & 0xF0);
        for (int j = 100 + 200 * i; j < 200 * (i + 1); j++)
          data[j] = (byte)((adValue & 0xF0) | 0x01);
      }
      int ctr = 0;
      for (int i = 7; i >= 0; i--)
      {
        if ((b & (1 << i)) > 0)
        {
          for (int j = 200 * (ctr); j < 200 * (ctr + 1); j++)
          {
            _sendBuffer.Add(0x80);
            data[j] = (byte)((adValue & 0xF0) | 0x02 | data[j + 4]);
            _sendBuffer.Add(data[j]);
            _sendBuffer.Add((byte)((adDirection & 0xF0) | 3));
          }
        }
        else
        {
          for (int j = 200 * (ctr); j < 200 * (ctr + 1); j++)
          {
            _sendBuffer.Add(0x80);
            data[j] = (byte)((adValue & 0xF0) | 0 | data[j + 4]);
            _sendBuffer.Add(data[j]);
            _sendBuffer.Add((byte)((adDirection & 0xF0) | 3));
          }
        }
        ctr++;
      }
      // ack
      for (int j = 200 * (ctr); j < 200 * (ctr + 1); j++)
      {
        _sendBuffer.Add(0x80);
        // The acknowledge slot uses the template without the 4-group shift, so bit 0 is low for
        // groups 0–99 and high for 100–199.
        data[j] = (byte)((adValue & 0xF0) | 0x02 | data[j]);
        _sendBuffer.Add(data[j]);
        _sendBuffer.Add((byte)((adDirection & 0xF0) | 3));
      }
      if (!readFollow)
      {
        _sendBuffer.Add(0x80);
        _sendBuffer.Add((byte)((adValue & 0xF0) | 0));
        _sendBuffer.Add((byte)((adDirection & 0xF0) | 3));
      }
    }

    /// <summary>
    /// Queues the general-call address 0x00 followed by 0x08 as one transaction; SetDac sends it
    /// between writing a channel and reading it back.
    /// </summary>
    private void I2CGeneralCallSoftwareUpdate()
    {
      I2CStart();
      I2CWriteByteManual(0x00, false);
      I2CWriteByteManual(0x08, false);
      I2CStop();
      I2CExecute(0);
    }

    /// <summary>
    /// Sends address b, then clocks readByteCount bytes of 9 slots each. In every data slot bit 0
    /// rises at group 96, and a 0x81 marker follows group 99, so each bit is sampled 4 groups after
    /// the rise; the ninth slot of each byte drives bit 1 low as acknowledge and gets no marker.
    /// For 12 bytes that gives 108 slots minus 12 acknowledge slots, 96 markers.
    /// </summary>
    private void I2CWriteReadMultipleBytesManual(byte b, int readByteCount)
    {
      // Room for the address byte's 9 slots plus 9 per read byte, 200 groups each, plus 4 for the
      // shifted look-ahead.
      int bufferLen = 9 * 200 + readByteCount * 9 * 200 + 4;

      byte[] data = new byte[bufferLen];

      int numberOfBits = readByteCount + 1;

      for (int i = 0; i < 9 * numberOfBits; i++)
      {
        for (int j = 200 * i; j < 100 + 200 * i; j++)
          data[j] = (byte)(adValue & 0xF0);
        for (int j = 100 + 200 * i; j < 200 * (i + 1); j++)
          data[j] = (byte)((adValue & 0xF0) | 0x01);
      }
      int ctr = 0;
      for (int i = 7; i >= 0; i--)
      {
        if ((b & (1 << i)) > 0)
        {
          for (int j = 200 * (ctr); j < 200 * (ctr + 1); j++)
          {
            _sendBuffer.Add(0x80);
            data[j] = (byte)((adValue & 0xF0) | 0x02 | data[j + 4]);
            _sendBuffer.Add(data[j]);
            _sendBuffer.Add((byte)((adDirection & 0xF0) | 3));
          }
        }
        else
        {
          for (int j = 200 * (ctr); j < 200 * (ctr + 1); j++)
          {
            _sendBuffer.Add(0x80);
            data[j] = (byte)((adValue & 0xF0) | 0 | data[j + 4]);
            _sendBuffer.Add(data[j]);
            _sendBuffer.Add((byte)((adDirection & 0xF0) | 3));
          }
        }
        ctr++;
      }

      // Acknowledge slot of the address byte (slot 8), unshifted like in I2CWriteByteManual.
      for (int j = 200 * 8; j < 200 * (8 + 1); j++)
      {
        _sendBuffer.Add(0x80);
        data[j] = (byte)((adValue & 0xF0) | 0x02 | data[j]);
        _sendBuffer.Add(data[j]);
        _sendBuffer.Add((byte)((adDirection & 0xF0) | 3));
      }
      for (int i = 0; i < 9 * (numberOfBits - 1); i++)
      {
        int num = 0;
        // Finds the acknowledge slots i = 8, 17, 26, …: when i − 8 is a multiple of 9, num becomes
        // that multiple and the tests below match. Any other i keeps num 0 and, not being 8,
        // counts as a data slot; for i < 8 the remainder is negative and never 0.
        if (((i - 8) % 9) == 0)
        {
          num = (i - 8) / 9;
        }
        if (i == (8 + 9 * num))     // ack
        {
          for (int j = 200 * (9 + i); j < 100 + 200 * (9 + i); j++)
          {
            _sendBuffer.Add(0x80);
            data[j] = (byte)((adValue & 0xF0) | data[j + 4]);
            _sendBuffer.Add(data[j]);
            _sendBuffer.Add((byte)((adDirection & 0xF0) | 3));
          }
        }
        else
        {
          for (int j = 200 * (9 + i); j < 100 + 200 * (9 + i); j++)
          {
            _sendBuffer.Add(0x80);
            data[j] = (byte)((adValue & 0xF0) | 0x02 | data[j + 4]);
            _sendBuffer.Add(data[j]);
            _sendBuffer.Add((byte)((adDirection & 0xF0) | 3));
          }
        }
        if (i != (8 + 9 * num))      // ack
        {
          _sendBuffer.Add(0x81);
        }
        if (i == (8 + 9 * num))     // ack
        {
          for (int j = 100 + 200 * (9 + i); j < 200 * (9 + i + 1); j++)
          {
            _sendBuffer.Add(0x80);
            data[j] = (byte)((adValue & 0xF0) | data[j + 4]);
            _sendBuffer.Add(data[j]);
            _sendBuffer.Add((byte)((adDirection & 0xF0) | 3));
          }
        }
        else
        {
          for (int j = 100 + 200 * (9 + i); j < 200 * (9 + i + 1); j++)
          {
            _sendBuffer.Add(0x80);
            data[j] = (byte)((adValue & 0xF0) | 0x02 | data[j + 4]);
            _sendBuffer.Add(data[j]);
            _sendBuffer.Add((byte)((adDirection & 0xF0) | 3));
          }
        }
      }
    }

    /// <summary>
    /// Reads two bytes after address b: of the 18 slots after the address, slot 8 is driven low as
    /// acknowledge and slot 17 is left high; neither gets a 0x81 marker, leaving 16 for
    /// GetAdcValue's I2CExecute(16).
    /// </summary>
    private void I2CWriteReadByteManual(byte b)
    {
      byte[] data = new byte[9 * 3 * 200 + 4];
      // 27 slots, the same template length the other byte writers fill as 9 × 3.
      int numberOfBits = 27;
      for (int i = 0; i < 1 * numberOfBits; i++)
      {
        for (int j = 200 * i; j < 100 + 200 * i; j++)
          data[j] = (byte)(adValue & 0xF0);
        for (int j = 100 + 200 * i; j < 200 * (i + 1); j++)
          data[j] = (byte)((adValue & 0xF0) | 0x01);
      }
      int ctr = 0;
      for (int i = 7; i >= 0; i--)
      {
        if ((b & (1 << i)) > 0)
        {
          for (int j = 200 * (ctr); j < 200 * (ctr + 1); j++)
          {
            _sendBuffer.Add(0x80);
            data[j] = (byte)((adValue & 0xF0) | 0x02 | data[j + 4]);
            _sendBuffer.Add(data[j]);
            _sendBuffer.Add((byte)((adDirection & 0xF0) | 3));
          }
        }
        else
        {
          for (int j = 200 * (ctr); j < 200 * (ctr + 1); j++)
          {
            _sendBuffer.Add(0x80);
            data[j] = (byte)((adValue & 0xF0) | 0 | data[j + 4]);
            _sendBuffer.Add(data[j]);
            _sendBuffer.Add((byte)((adDirection & 0xF0) | 3));
          }
        }
        ctr++;
      }
      // ack
      for (int j = 200 * (ctr); j < 200 * (ctr + 1); j++)
      {
        _sendBuffer.Add(0x80);
        data[j] = (byte)((adValue & 0xF0) | 0x02 | data[j]);
        _sendBuffer.Add(data[j]);
        _sendBuffer.Add((byte)((adDirection & 0xF0) | 3));
      }
      for (int i = 0; i < 18; i++)
      {
        if (i == 8)     // ack
        {
          for (int j = 200 * (9 + i); j < 100 + 200 * (9 + i); j++)
          {
            _sendBuffer.Add(0x80);
            data[j] = (byte)((adValue & 0xF0) | data[j + 4]);
            _sendBuffer.Add(data[j]);
            _sendBuffer.Add((byte)((adDirection & 0xF0) | 3));
          }
        }
        else
        {
          for (int j = 200 * (9 + i); j < 100 + 200 * (9 + i); j++)
          {
            _sendBuffer.Add(0x80);
            data[j] = (byte)((adValue & 0xF0) | 0x02 | data[j + 4]);
            _sendBuffer.Add(data[j]);
            _sendBuffer.Add((byte)((adDirection & 0xF0) | 3));
          }
        }

        switch (i)
        {
          case 8: break;
          case 17: break;
          default:
            {
              _sendBuffer.Add(0x81);
              break;
            }
        }

        if (i == 8)     // ack
        {
          for (int j = 100 + 200 * (9 + i); j < 200 * (9 + i + 1); j++)
          {
            _sendBuffer.Add(0x80);
            data[j] = (byte)((adValue & 0xF0) | data[j + 4]);
            _sendBuffer.Add(data[j]);
            _sendBuffer.Add((byte)((adDirection & 0xF0) | 3));
          }
        }
        else
        {
          for (int j = 100 + 200 * (9 + i); j < 200 * (9 + i + 1); j++)
          {
            _sendBuffer.Add(0x80);
            data[j] = (byte)((adValue & 0xF0) | 0x02 | data[j + 4]);
            _sendBuffer.Add(data[j]);
            _sendBuffer.Add((byte)((adDirection & 0xF0) | 3));
          }
        }
      }
    }

    /// <summary>
    /// Each tick flips the watchdog output on AC bit 1, with bit 2 high and bit 0 low. Start-up at
    /// the constructor's 100 ms interval: ticks 1 and 2 raise the counter to 2; tick 3 sets 500 ms,
    /// loads output calibration and raises the counter to 3; tick 4 sets 800 ms, marks init
    /// finished, loads input calibration and enables On. Any exception disconnects, which stops
    /// both timers.
    /// </summary>
    private void WatchdogTick(object sender, EventArgs e)
    {
      try
      {
          if (initFinished)
          {
              watchdog = !watchdog;
              SetAcBus(false, watchdog, true);

              if (watchdogCounter == 2)
              {
                  watchdogTimer.Interval = 500;

                  ModuleCalOutputDone = (int)GetEepromValue(ModuleCalOutputDoneAddress);

                  // Calibration is loaded only when the done flag reads exactly 0xdd; otherwise
                  // the identity defaults stay and an error is logged.
                  if (ModuleCalOutputDone == 0xdd)
                  {
                      uRegGain = GetEepromValue(UregGainAddress);
                      uRegOffset = GetEepromValue(UregOffsetAddress);
                      iRegGain = GetEepromValue(IregGainAddress);
                      iRegOffset = GetEepromValue(IregOffsetAddress);
                  }
                  else
                  {
                      Logger.Log(GetType().ToString(), LogLevel.Error, rm.GetString("strDeviceOutNotCalibrated"));
                  }
              }
              if (watchdogCounter > 2)
              {
                  if (enableSingleActionAfterInit)
                  {
                      watchdogInitFinished = true;
                      watchdogTimer.Interval = 800;
                      ModuleCalInputDone = (int)GetEepromValue(ModuleCalInputDoneAddress);
                      if (ModuleCalInputDone == 0xdd)
                      {
                          uMonGain = GetEepromValue(UmonGainAddress);
                          uMonOffset = GetEepromValue(UmonOffsetAddress);
                          iMonGain = GetEepromValue(ImonGainAddress);
                          iMonOffset = GetEepromValue(ImonOffsetAddress);
                      }
                      else
                      {
                          Logger.Log(GetType().ToString(), LogLevel.Error, rm.GetString("strDeviceInNotCalibrated"));
                      }
                      enableSingleActionAfterInit = false;
                      offButton.Enabled = false;
                      onButton.Enabled = true;
                  }
              }
              else
              {
                  // The buttons stay disabled while the counter climbs to 3.
                  watchdogCounter++;
                  offButton.Enabled = false;
                  onButton.Enabled = false;
              }
          }
      }
      catch (Exception exception)
      {
        Disconnect();
        Logger.Log(GetType().ToString(), LogLevel.Exception, exception);
        Logger.Log(GetType().ToString(), LogLevel.Debug, exception.StackTrace);
      }
    }

    /// <summary>
    /// Setting updates the aim control and the field, and writes the DAC only while isOn; otherwise
    /// the value waits for PowerOn, which reads the aim controls.
    /// </summary>
    public decimal UReg
    {
      get
      {
        return uReg;
      }

      set
      {
        aimVoltageOutputControl.Value = value;
        uReg = value;
        if (isOn)
          SetPowerSupply((double)value, (double)IReg);
      }
    }

    public decimal IReg
    {
      get
      {
        return iReg;
      }

      set
      {
        aimCurrentOutputControl.Value = value;
        iReg = value;
        if (isOn)
          SetPowerSupply((double)UReg, (double)value);
      }
    }

    /// <summary>
    /// Runs at the designer's 400 ms interval while a port exists: reads the ADC, then, once init
    /// is done and output is on, passes the old ledOn to Led and flips it, so the LED changes level
    /// every tick. Any exception disconnects and stops both timers.
    /// </summary>
    private void GetPowerSupplyTimerTick(object sender, EventArgs e)
    {

      try
      {
          if (port != null)
          {
              GetPowerSupply();
              if (watchdogInitFinished)
              {
                  if (isOn)
                  {
                      Led(ledOn);
                      ledOn = !ledOn;
                  }
              }
          }
      }
      catch (Exception exception)
      {
        Disconnect();
        Logger.Log(GetType().ToString(), LogLevel.Exception, exception);
        Logger.Log(GetType().ToString(), LogLevel.Debug, exception.StackTrace);
      }
    }

    /// <summary>
    /// Handles the Settings names Ureg and Ireg and returns 1 when the name matched, even for a
    /// query, otherwise 0. Convert.ToDecimal parses with the thread's current culture, and a failed
    /// parse propagates to the caller.
    /// </summary>
    public override int SetValue(string name, string value, bool query, bool store)
    {
      int count = 0;
      // Get alle Strings from enum "Settings"
      bool isSettings = NumTools.EnumContains(name, typeof(Settings));
      if (isSettings)
      {
        Settings setting = (Settings)Enum.Parse(typeof(Settings), name);

        switch (setting)
        {
          case (Settings.Ureg):
            count++;
            if (query == false)
              UReg = Convert.ToDecimal(value);
            break;

          case (Settings.Ireg):
            count++;
            if (query == false)
              IReg = Convert.ToDecimal(value);
            break;
        }
      }
      return count;
    }

    /// <summary>
    /// Answers Umon and Imon with the last polled measurement; for a query or any other name value
    /// stays -999999999. Names such as UmonDataLogging are MeasurementValues members without a case
    /// here, so they return 0.
    /// </summary>
    public override int GetValue(string name, out double value, bool query, bool stored)
    {
      int count = 0;
      value = -999999999;

      // Get alle Strings from enum "MeasurementValues"
      bool isMeasurementValue = NumTools.EnumContains(name, typeof(MeasurementValues));
      if (isMeasurementValue)
      {
        MeasurementValues measurementValue = (MeasurementValues)Enum.Parse(typeof(MeasurementValues), name);

        switch (measurementValue)
        {
          case (MeasurementValues.Umon):
            count++;
            if (query == false)
              value = MeasuredVoltage;
            break;

          case (MeasurementValues.Imon):
            count++;
            if (query == false)
              value = MeasuredCurrent;
            break;
        }
      }
      return count;
    }

    /// <summary>
    /// Only SerialNumber is answered, and it reads from the port; without a port value stays "".
    /// </summary>
    public override int GetValue(string name, out string value, bool query, bool stored)
    {
        int count = 0;
        value = "";

        // Get alle Strings from enum "MeasurementValues"
        bool isMeasurementValue = NumTools.EnumContains(name, typeof(MeasurementValues));
        if (isMeasurementValue)
        {
            MeasurementValues measurementValue = (MeasurementValues)Enum.Parse(typeof(MeasurementValues), name);

            switch (measurementValue)
            {
                case (MeasurementValues.SerialNumber):
                    count++;
                    if ((query == false) && (port != null))
                        value = port.GetSerialNumber();
                    break;
            }
        }
        return count;
    }

    /// <summary>
    /// PowerOn is run only with a port; PowerOff is called without that check and logs any
    /// exception inside its own try.
    /// </summary>
    public override int SetEvent(string name, bool query, bool store)
    {
      int count = 0;

      // Get alle Strings from enum "ControlEvents"
      bool isControlEvents = NumTools.EnumContains(name, typeof(ControlEvents));
      if (isControlEvents)
      {
        ControlEvents setting = (ControlEvents)Enum.Parse(typeof(ControlEvents), name);

        switch (setting)
        {
          case (ControlEvents.PowerOn):
            count++;
            if ((query == false) && (port != null)) PowerOn();
            break;

          case (ControlEvents.PowerOff):
            count++;
            if (query == false) PowerOff(true);
            break;
        }
      }
      return count;
    }

    /// <summary>
    /// Each change becomes the new set point, written to the DAC while on, and is stored in the
    /// options as the next start value.
    /// </summary>
    private void AimVoltageOutputControlStateChanged(object sender, EventArgs e)
    {
      if (initFinished)
      {
        UReg = aimVoltageOutputControl.Value;
        powerSupplyDeviceOptions.Voltage = aimVoltageOutputControl.Value;
      }
    }

    private void AimCurrentOutputControlStateChanged(object sender, EventArgs e)
    {
      if (initFinished)
      {
        IReg = aimCurrentOutputControl.Value;
        powerSupplyDeviceOptions.Current = aimCurrentOutputControl.Value;
      }
    }

    /// <summary>
    /// Tries a comma decimal separator first, then a dot: "1,5" and "1.5" both give 1.5, because
    /// the comma pass allows no group separators and so rejects the dot. Anything else throws with
    /// a message about the limit format.
    /// </summary>
    private double CheckDoubleValue(string textBoxValue)
    {
      double doubleValue;

      var numberFormatInfo = new NumberFormatInfo();
      numberFormatInfo.NumberDecimalSeparator = ",";

      var respText =
        double.TryParse(textBoxValue, NumberStyles.Float, numberFormatInfo, out doubleValue);
      if (!respText)
      {
        numberFormatInfo.NumberDecimalSeparator = ".";

        respText =
          double.TryParse(textBoxValue, NumberStyles.Float, numberFormatInfo, out doubleValue);
      }

      if (!respText)
      {
        throw new Exception("Das Strom-/Spannungslimit in den Optionen hat ein ungültiges Format.");
      }

      return doubleValue;
    }

    #endregion
  }
}
