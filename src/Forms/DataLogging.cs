/*
 * Collects voltage, aim-voltage and current samples into a fixed-size ring buffer that is drawn on
 * a chart, and hands the samples out as per-channel streams and as a time-stamped report table.
 * The constructor picks a decimation step and a buffer length from the logging time span. While
 * logging is on, SetData stores one sample every so many calls and moves the display's Offset to
 * the oldest slot after each store. Logging is switched by the Start and Stop buttons or by the
 * DataLoggingOn and DataLoggingOff events through SetEvent, and both paths share the isOn flag.
 * GetReportData walks the buffer from Offset, while GetStream copies slots in storage order.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.Resources;
using LORREVEX.Framework.Logger;
using LORREVEX.Framework.Forms;
using LORREVEX.Framework.Options;
using LORREVEX.Framework.Visualization;
using LORREVEX.Framework.Tools;

namespace LORREVEX.Forms
{
    /// <summary>
    /// Data display and optional logging to report.
    /// </summary>
    public class DataLogging : LORREVEX.Framework.Forms.Card
    {
        /// <summary>
        /// Gate checked by SetData; RunDataLogging sets it and StopDataLogging clears it.
        /// </summary>
        private bool isOn;
        private double dataLoggingTimeSpan;
        /// <summary>
        /// Three rows (voltage, aim voltage, current) by indexMax slots, wrapped in the BigDouble
        /// the display draws.
        /// </summary>
        private double[,] data;
        /// <summary>
        /// One time stamp per slot, parallel to the columns of data.
        /// </summary>
        private DateTime[] measureTime;
        /// <summary>
        /// Buffer length in slots; when it is zero, SetData stores nothing and the report has no
        /// rows.
        /// </summary>
        private int indexMax;
        /// <summary>
        /// Next slot to write, kept in 0..indexMax-1 by the wrap in SetData.
        /// </summary>
        private int sampleCount;
        /// <summary>
        /// Counts SetData calls since the last store. It starts at 0, so the first store happens on
        /// call distance+1 and then once every distance calls.
        /// </summary>
        private int distanceCounter;
        /// <summary>
        /// Decimation step compared against distanceCounter.
        /// </summary>
        private int distance;
        // Constructor(s)
        /// <summary>
        /// Constructor for inherited classes for VS designer. Please do not delete.
        /// </summary>
        public DataLogging()
        {
            // data and measureTime stay null here, so GetStream and GetReportData need the full
            // constructor.
            InitializeComponent();
        }
        /// <summary>
        /// Constructor for a new data logging form.
        /// </summary>
        /// <param name="logger">Logger for error reporting.</param>
        /// <param name="persistString">Defines form type and instance.</param>
        /// <param name="title">Form title.</param>
        /// <param name="rm">ResourceManager to get string resources.</param>
        public DataLogging(Logger logger, Trace trace, string persistString, string title, int instance,
            CardParameter cardParameter, ResourceManager rm, double selectedVoltage, double selectedCurrent,
            double dataLoggingTimeSpan)
            : base(logger, trace, persistString, title, instance, cardParameter)
        {
            // The controls must exist before the display properties below are set.
            InitializeComponent();
            // form properties:
            this.Text = title;
            this.TabText = title;
            this.dataLoggingTimeSpan = dataLoggingTimeSpan;
            // device colors and properties:
            dataDisplay.Title = rm.GetString("strSampleData");
            // Name slots 0, 1 and 2 match the data rows that SetData writes.
            dataDisplay.DataNames[0] = rm.GetString("strVoltage");
            dataDisplay.DataNames[1] = rm.GetString("strAimVoltage");
            dataDisplay.DataNames[2] = rm.GetString("strCurrent");
            dataDisplay.AmplitudeMaximum = 180.0;
            dataDisplay.AmplitudeScaleMaximum = 180.0;
            // Voltage and aim voltage share the voltage view range, and current gets its own.
            dataDisplay.AmplitudeViewMaximum[0] = selectedVoltage;
            dataDisplay.AmplitudeViewMaximum[1] = selectedVoltage;
            dataDisplay.AmplitudeViewMaximum[2] = selectedCurrent;
            // Two zoom presets, the first for voltage and the second for current.
            dataDisplay.ZoomRanges = new ZoomRanges[] { 
                new ZoomRanges() { Maximum = selectedVoltage, Minimum=0.0, 
                    Name ="0.."+selectedVoltage+" V/A" },
                new ZoomRanges() { Maximum = selectedCurrent, Minimum=0.0, Name ="0.."+selectedCurrent+" V/A" }
            };
            // Default value only; every branch below assigns indexMax again.
            indexMax = 2000;
            if (dataLoggingTimeSpan > 0.5 && dataLoggingTimeSpan <= 1.0)
            {
                // Divide 1 hour by 1500 points gives 2.4 s
                distance = 6;
                // For example, a span of 1 gives 1500 slots, filled at one sample per 6 SetData
                // calls.
                indexMax = (int)(1500 * dataLoggingTimeSpan);
            }
            else if (dataLoggingTimeSpan > 1.0 && dataLoggingTimeSpan <= 6.0)
            {
                // Divide 6 hours by 2000 points gives 10.8 s
                distance = 27; // Gives approx. 10 s
                // For example, a span of 3 gives 1000 slots and a span of 6 gives 2000.
                indexMax = (int)(2000 * (dataLoggingTimeSpan / 6.0));
            }
            else if (dataLoggingTimeSpan > 6.0 && dataLoggingTimeSpan <= 12.0)
            {
                distance = 54;
                // For example, a span of 9 gives 1500 slots, one sample every 54 calls.
                indexMax = (int)(2000 * (dataLoggingTimeSpan / 12.0));
            }
            else if (dataLoggingTimeSpan > 12.0)
            {
                distance = 108;
                // A span of 24 gives 2000 slots; larger spans grow past that, so 48 gives 4000.
                indexMax = (int)(2000 * (dataLoggingTimeSpan / 24.0));
            }
            else
            {
                // For a span of 0.5 or less, every call is kept. A span of 0.5 gives 4500 slots,
                // 0.25 gives 2250, and 0 gives an empty buffer, in which SetData keeps nothing.
                distance = 1;
                // A negative span gives a negative length, and the array allocation below then
                // throws.
                indexMax = (int)(4500 * (dataLoggingTimeSpan / 0.5));
            }
            // scale = 180/180
            // define data array for three channels:
            data = new double[3, indexMax];
            measureTime = new DateTime[indexMax];
            // Unfilled slots keep the construction time and zero values, so a report taken before
            // the buffer wraps includes those rows.
            for (int index = 0; index < indexMax; index++)
            {
                measureTime[index] = DateTime.Now;
            }
            // set the data property to the managed property:
            // GetReportData reads the Offset set on this wrapper as the position of the oldest
            // slot.
            dataDisplay.Data = new BigDouble(data);
        }
        #region own methods:
        /// <summary>
        /// Set logging data to data array.
        /// </summary>
        /// <param name="inputVoltage">Set actual voltage value.</param>
        /// <param name="aimVoltage">Set aim voltage value.</param>
        /// <param name="inputCurrent">Set actual current value.</param>
        public void SetData(double inputVoltage, double aimVoltage, double inputCurrent)
        {
            // The indexMax check keeps a zero-length buffer from being indexed.
            if (isOn && indexMax > 0)
            {
                // Only every distance-th call stores; the calls in between only advance the
                // counter.
                if (distanceCounter == distance)
                {
                    distanceCounter = 0;
                    data[0, sampleCount] = inputVoltage;
                    data[1, sampleCount] = aimVoltage;
                    data[2, sampleCount] = inputCurrent;
                    // Each slot gets its own time stamp, so the report shows real sample times
                    // even though the calls are decimated.
                    measureTime[sampleCount] = DateTime.Now;
                    // set offset for oscilloscope effect:
                    if (sampleCount + 1 >= indexMax)
                    {
                        dataDisplay.Data.Offset = 0;
                    }
                    else
                    {
                        dataDisplay.Data.Offset = sampleCount + 1;
                    }
                    // Wraps to 0, overwriting the oldest sample on the next store.
                    sampleCount++;
                    if (sampleCount >= indexMax)
                    {
                        sampleCount = 0;
                    }
                    // Requests a repaint so the chart shows the new sample and Offset.
                    dataDisplay.Invalidate();
                }
                // Runs after the reset above, so the counter is 1 right after a store.
                distanceCounter++;
            }
        }
        #endregion // own methods:
        #region button clicks:
        /// <summary>
        /// Turn on data logging.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">EventArgs object with clicked buttons.</param>
        private void runButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Failures are logged and not rethrown, so a click never ends in an unhandled
                // exception.
                RunDataLogging();
            }
            catch (Exception ex1)
            {
                base.Logger.Log(base.GetType().ToString(), LogLevel.Error, ex1);
                // The stack trace goes to the Debug level, separate from the Error entry.
                base.Logger.Log(base.GetType().ToString(), LogLevel.Debug, ex1.StackTrace);
            }
        }
        private void RunDataLogging()
        {
            isOn = true;
            // The time axis is scaled to the buffer length times the decimation. For example,
            // distance 1 and 4500 slots give 1800, and distance 54 and 2000 slots give 43200.
            double xUpperBound = distance * indexMax * 0.4;
            // Scale and view share one upper bound, so the whole buffer is visible when logging
            // starts.
            this.dataDisplay.TimeScaleMaximum = xUpperBound;
            this.dataDisplay.TimeViewMaximum = xUpperBound;
        }
        /// <summary>
        /// Turn off data logging.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">EventArgs object with clicked buttons.</param>
        private void stopButtonClick(object sender, EventArgs e)
        {
            try
            {
                StopDataLogging();
            }
            catch (Exception ex1)
            {
                base.Logger.Log(base.GetType().ToString(), LogLevel.Error, ex1);
                base.Logger.Log(base.GetType().ToString(), LogLevel.Debug, ex1.StackTrace);
            }
        }
        private void StopDataLogging()
        {
            // The buffer, sampleCount and distanceCounter are kept, so a later start continues
            // writing where logging stopped.
            isOn = false;
        }
        #endregion // button clicks
        #region IPersistentForm members:
        /// <summary>
        /// Executes card specific events.
        /// </summary>
        /// <param name="name">Name of the event to execute.</param>
        /// <param name="query">True: Query operation. False: Command operation.</param>
        /// <param name="store">Reserved. Not used in Card class.</param>
        /// <returns>Returns number of found methods.</returns>
        public override int SetEvent(string name, bool query, bool store)
        {
            // Count of matched events; it stays 0 when the name is not a PowerSupply.ControlEvents
            // member.
            int found = 0;
            // check event enumerations:
            if (NumTools.EnumContains(name, typeof(LORREVEX.Forms.PowerSupply.ControlEvents)))
            {
                LORREVEX.Forms.PowerSupply.ControlEvents events =
                    (LORREVEX.Forms.PowerSupply.ControlEvents)Enum.Parse(typeof(LORREVEX.Forms.PowerSupply.ControlEvents), name);
                switch (events)
                {
                    case PowerSupply.ControlEvents.DataLoggingOn:
                        found++;
                        // A query only reports the match and does not switch logging.
                        if (!query) RunDataLogging();
                        break;
                    case PowerSupply.ControlEvents.DataLoggingOff:
                        found++;
                        if (!query) StopDataLogging();
                        break;
                    default:
                        break;
                } // end switch
            } // end if
            return found;
        }
        /// <summary>
        /// Only in use for querying enumerations from forms.
        /// </summary>
        /// <param name="name">Name of the event to execute.</param>
        /// <param name="value">Doubles stream from card if available.</param>
        /// <param name="query">True: Query operation. False: Command operation.</param>
        /// <param name="stored">Number of values to send when querying. 0 = all received values.</param>
        /// <returns>Number of found names that are enumerated. 0 = no enum found.</returns>
        public override int GetStream(string name, out double[] value, bool query, bool stored)
        {
            int found = 0;
            // The array is allocated before the name check, so the out value is always set. For
            // unknown names and for queries it is a zero-filled array of buffer length.
            value = new double[this.data.GetLength(1)];
            // check measurement enumerations:
            if (NumTools.EnumContains(name, typeof(LORREVEX.Forms.PowerSupply.MeasurementValues)))
            {
                LORREVEX.Forms.PowerSupply.MeasurementValues measurementValues =
                    (LORREVEX.Forms.PowerSupply.MeasurementValues)Enum.Parse(
                    typeof(LORREVEX.Forms.PowerSupply.MeasurementValues), name);
                switch (measurementValues)
                {
                    case PowerSupply.MeasurementValues.UmonDataLogging:
                        found++;
                        if (!query)
                        {
                            // Copies in storage order, not rotated by Offset, so after a wrap
                            // index 0 is not the oldest sample.
                            for (int i1 = 0; i1 < value.Length; i1++)
                            {
                                value[i1] = data[0, i1];
                            }
                        }
                        break;
                    case PowerSupply.MeasurementValues.UaimDataLogging:
                        found++;
                        if (!query)
                        {
                            for (int i1 = 0; i1 < value.Length; i1++)
                            {
                                value[i1] = data[1, i1];
                            }
                        }
                        break;
                    case PowerSupply.MeasurementValues.ImonDataLogging:
                        found++;
                        if (!query)
                        {
                            for (int i1 = 0; i1 < value.Length; i1++)
                            {
                                value[i1] = data[2, i1];
                            }
                        }
                        break;
                    default:
                        break;
                }// end switch
            }// end if
            return found;
        }
        /// <summary>
        /// Assigns report data.
        /// </summary>
        /// <returns>Reporting data.</returns>
        public override DataSet GetReportData()
        {
            // Builds one table named after the card title, with one row per slot, oldest first.
            DataSet dataSet = new DataSet();
            DataTable dataTable = dataSet.Tables.Add(this.Title);
            dataTable.Columns.Add("Time", typeof(System.DateTime));
            dataTable.Columns.Add("Voltage", typeof(Double));
            dataTable.Columns.Add("AimVoltage", typeof(Double));
            dataTable.Columns.Add("Current", typeof(Double));
            // Read positions are itemShiftIndex + Offset, which start at the oldest slot.
            int itemShiftIndex = 0;
            for (int i = 0; i < data.GetLength(1); i++)
            {
                double voltage = data[0, itemShiftIndex + dataDisplay.Data.Offset];
                double aimVoltage = data[1, itemShiftIndex + dataDisplay.Data.Offset];
                double current = data[2, itemShiftIndex + dataDisplay.Data.Offset];
                dataTable.Rows.Add(new object[] { 
                    measureTime[itemShiftIndex + dataDisplay.Data.Offset], 
                    voltage, aimVoltage, current });
                itemShiftIndex++;
                // Past the last slot, the shift becomes -Offset so the next read is slot 0. For 4
                // slots and Offset 2, the read order is 2, 3, 0, 1.
                if (itemShiftIndex + dataDisplay.Data.Offset > data.GetLength(1) - 1)
                {
                    itemShiftIndex = -dataDisplay.Data.Offset;
                }
            }
            return dataSet;
        }
        /// <summary>
        /// Assigns report parameter(s).
        /// </summary>
        /// <returns>Form settings.</returns>
        public override List<NameValueParameter> GetReportParameter()
        {
            List<NameValueParameter> parameterList = new List<NameValueParameter>();
            // One parameter whose name joins "Device" and the title and whose value is the form
            // text.
            parameterList.Add(new NameValueParameter() { Name = "Device" + this.Title, Value = this.Text });
            return parameterList;
        }
        #endregion
        #region Auto generated code from Visual Studio:
        private System.ComponentModel.IContainer components;
        private LORREVEX.Framework.Visualization.DataDisplay dataDisplay;
        private LORREVEX.Framework.Controls.LORREVEXButton stopButton;
        private LORREVEX.Framework.Controls.LORREVEXButton runButton;
        private System.Windows.Forms.GroupBox groupBox1;
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; the base class handles the rest.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DataLogging));
            this.dataDisplay = new LORREVEX.Framework.Visualization.DataDisplay();
            this.stopButton = new LORREVEX.Framework.Controls.LORREVEXButton();
            this.runButton = new LORREVEX.Framework.Controls.LORREVEXButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataDisplay
            // 
            this.dataDisplay.AdjustParentAutoScrollMinSize = 0;
            this.dataDisplay.AllChannelsInOneGraph = false;
            this.dataDisplay.AmplitudeFormatDigits = 3;
            this.dataDisplay.AmplitudeMaximum = 30D;
            this.dataDisplay.AmplitudeMinimum = 0D;
            this.dataDisplay.AmplitudeScaleMaximum = 30D;
            this.dataDisplay.AmplitudeScaleMinimum = 0D;
            this.dataDisplay.AmplitudeUnit = "V/A";
            this.dataDisplay.AmplitudeViewMaximum = new double[] {
        30D,
        30D,
        0D};
            this.dataDisplay.AmplitudeViewMinimum = new double[] {
        0D,
        0D,
        0D};
            this.dataDisplay.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.dataDisplay.BackColor = System.Drawing.Color.Black;
            this.dataDisplay.BoxColor = System.Drawing.Color.LightGray;
            this.dataDisplay.BoxLineWidth = 2F;
            this.dataDisplay.Cursor1 = 0;
            this.dataDisplay.Cursor1Channel = 0;
            this.dataDisplay.Cursor2 = 0;
            this.dataDisplay.Cursor2Channel = 0;
            this.dataDisplay.CursorColor = System.Drawing.Color.SandyBrown;
            this.dataDisplay.CursorLineWidth = 1;
            this.dataDisplay.DataColor = new System.Drawing.Color[] {
        System.Drawing.Color.LightGreen,
        System.Drawing.Color.OrangeRed};
            this.dataDisplay.DataColorWidth = 1F;
            this.dataDisplay.DataFillColor = System.Drawing.Color.Black;
            this.dataDisplay.DataNames = new string[] {
        "Voltage",
        "AimVoltage",
        "Current"};
            this.dataDisplay.DigitalIOMode = false;
            this.dataDisplay.DrawTitle = true;
            this.dataDisplay.GridColor = System.Drawing.Color.Gray;
            this.dataDisplay.GridLineWidth = 1F;
            this.dataDisplay.HideHoricontalScaleStartAndStop = false;
            this.dataDisplay.HistoryColorGradient = 0.75;
            this.dataDisplay.HistoryCount = 30;
            this.dataDisplay.HistoryXOffset = 3;
            this.dataDisplay.HistoryYOffset = 3;
            this.dataDisplay.HoricontalGridLines = new int[] {
        9,
        9,
        9,
        9,
        9,
        9};
            this.dataDisplay.HoricontalScaleColor = System.Drawing.Color.LightYellow;
            this.dataDisplay.HoricontalScaleStepWidth = 2;
            this.dataDisplay.ImportEnabled = false;
            this.dataDisplay.ImportFilterIndex = 1;
            this.dataDisplay.InstanceName = "";
            this.dataDisplay.InternalTrigger = false;
            this.dataDisplay.InternalTriggerEnabled = false;
            this.dataDisplay.InternalTriggerLevel = 0.01;
            this.dataDisplay.Location = new System.Drawing.Point(0, 0);
            this.dataDisplay.LogAmplitude = false;
            this.dataDisplay.LogTime = false;
            this.dataDisplay.LogTimeEnabled = false;
            this.dataDisplay.LowerTrigger = 0D;
            this.dataDisplay.Name = "dataDisplay";
            this.dataDisplay.OptimizeDrawing = true;
            this.dataDisplay.SampleRate = 1;
            this.dataDisplay.ScaleFactor = new double[] {
        1D,
        1D,
        1D,
        1D,
        1D,
        1D};
            this.dataDisplay.ScaleFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dataDisplay.ScaleSpace = 40D;
            this.dataDisplay.ScaleSpaceMinimum = 40D;
            this.dataDisplay.Show3D = false;
            this.dataDisplay.Show3DEnabled = false;
            this.dataDisplay.ShowBoxes = true;
            this.dataDisplay.ShowGrid = true;
            this.dataDisplay.ShowLegend = true;
            this.dataDisplay.ShowScales = true;
            this.dataDisplay.ShowStairs = false;
            this.dataDisplay.ShowTrigger = false;
            this.dataDisplay.ShowTriggerEnabled = false;
            this.dataDisplay.Size = new System.Drawing.Size(473, 334);
            this.dataDisplay.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            this.dataDisplay.TabIndex = 0;
            this.dataDisplay.TimeFormat = "0.0";
            this.dataDisplay.TimeRangeMaximumCount = 1000000;
            this.dataDisplay.TimeScaleMaximum = 50D;
            this.dataDisplay.TimeScaleMinimum = 0D;
            this.dataDisplay.TimeScrollBarEnabled = true;
            this.dataDisplay.TimeUnit = "s";
            this.dataDisplay.TimeViewMaximum = 50D;
            this.dataDisplay.TimeViewMinimum = 0D;
            this.dataDisplay.Title = "Sample data";
            this.dataDisplay.TitleColor = System.Drawing.Color.LightGreen;
            this.dataDisplay.TriggerColor = System.Drawing.Color.Green;
            this.dataDisplay.TriggerLineWidth = 1F;
            this.dataDisplay.TriggerPoint = 0D;
            this.dataDisplay.UpperTrigger = 0D;
            this.dataDisplay.VerticalGridLines = new int[] {
        19,
        19,
        19,
        19,
        19,
        19};
            this.dataDisplay.VerticalScaleColor = System.Drawing.Color.LightSkyBlue;
            this.dataDisplay.VerticalScaleStepWidth = 2;
            this.dataDisplay.ZoomRanges = new LORREVEX.Framework.Visualization.ZoomRanges[0];
            // 
            // stopButton
            // 
            this.stopButton.AllowedTestMode = LORREVEX.Framework.Options.TestMode.Offline;
            this.stopButton.AllowedUserLevel = LORREVEX.Framework.Options.UserLevel.ServiceTechnican;
            this.stopButton.Location = new System.Drawing.Point(6, 52);
            this.stopButton.Name = "stopButton";
            this.stopButton.Size = new System.Drawing.Size(50, 23);
            this.stopButton.TabIndex = 1;
            this.stopButton.TestMode = LORREVEX.Framework.Options.TestMode.Offline;
            this.stopButton.Text = "Stop";
            this.stopButton.UserLevel = LORREVEX.Framework.Options.UserLevel.ServiceTechnican;
            this.stopButton.UseVisualStyleBackColor = true;
            this.stopButton.Click += new System.EventHandler(this.stopButtonClick);
            // 
            // runButton
            // 
            this.runButton.AllowedTestMode = LORREVEX.Framework.Options.TestMode.Offline;
            this.runButton.AllowedUserLevel = LORREVEX.Framework.Options.UserLevel.ServiceTechnican;
            this.runButton.Location = new System.Drawing.Point(6, 23);
            this.runButton.Name = "runButton";
            this.runButton.Size = new System.Drawing.Size(50, 23);
            this.runButton.TabIndex = 0;
            this.runButton.TestMode = LORREVEX.Framework.Options.TestMode.Offline;
            this.runButton.Text = "Start";
            this.runButton.UserLevel = LORREVEX.Framework.Options.UserLevel.ServiceTechnican;
            this.runButton.UseVisualStyleBackColor = true;
            this.runButton.Click += new System.EventHandler(this.runButton_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.stopButton);
            this.groupBox1.Controls.Add(this.runButton);
            this.groupBox1.Location = new System.Drawing.Point(480, 4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(62, 318);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Control";
            // 
            // DataLogging
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(548, 334);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.dataDisplay);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "DataLogging";
            this.TabText = "DataLogging";
            this.Text = "DataLogging";
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        #endregion // Auto generated code
    }
}
