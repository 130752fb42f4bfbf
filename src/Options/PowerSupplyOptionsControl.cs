/*
 * Edits one power supply's entry in the options. ReadOptions copies the entry at InstanceNumber
 * into the controls, and WriteOptions copies the controls back into that same entry. Both find the
 * entry through DeviceOptions, so InstanceNumber must point at an existing entry before either is
 * called. Voltage, current and limit values stay as text in both directions, and nothing checks
 * whether they parse; only the data logging time span is converted, between double and decimal.
 */
using LORREVEX.Framework.Options;

namespace LORREVEX.Options
{
    /// <summary>
    /// Options page of one power supply, captioned with its InstanceName.
    /// </summary>
    public class PowerSupplyOptionsControl : OptionsControl
    {
        private System.Windows.Forms.CheckBox activeCheckBox;
        private System.Windows.Forms.Label identLabel;
        private System.Windows.Forms.TextBox identTextBox;
        private System.Windows.Forms.Label cardNameLabel;
        private System.Windows.Forms.TextBox cardNameTextBox;
        private System.Windows.Forms.Label outputVoltageLabel;
        private System.Windows.Forms.TextBox outputVoltageTextBox;
        private System.Windows.Forms.Label outputCurrentLabel;
        private System.Windows.Forms.TextBox outputCurrentTextBox;
        private System.Windows.Forms.Label voltageLimitLabel;
        private System.Windows.Forms.TextBox voltageLimitTextBox;
        private System.Windows.Forms.Label currentLimitLabel;
        private System.Windows.Forms.TextBox currentLimitTextBox;
        private System.Windows.Forms.Label dataLoggingTimeSpanLabel;
        private System.Windows.Forms.NumericUpDown dataLoggingTimeSpanNumericUpDown;

        public PowerSupplyOptionsControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Zero-based index of the supply in PowerSupplyDeviceOptions.
        /// </summary>
        public int InstanceNumber { get; set; }

        /// <summary>
        /// The page's caption.
        /// </summary>
        public string InstanceName
        {
            get { return Text; }
            set { Text = value; }
        }

        /// <summary>
        /// The options object must be a BramerioOptionsData, or the cast throws; InstanceNumber
        /// picks the entry, so both options methods edit the same supply.
        /// </summary>
        private PowerSupplyDeviceOptions DeviceOptions(object optionsData)
        {
            return ((BramerioOptionsData)optionsData).PowerSupplyOptions.PowerSupplyDeviceOptions[InstanceNumber];
        }

        public override void ReadOptions(object optionsData)
        {
            PowerSupplyDeviceOptions deviceOptions = DeviceOptions(optionsData);
            activeCheckBox.Checked = deviceOptions.Active;
            identTextBox.Text = deviceOptions.Ident;
            cardNameTextBox.Text = deviceOptions.CardName;
            outputVoltageTextBox.Text = deviceOptions.OutputVoltage;
            outputCurrentTextBox.Text = deviceOptions.OutputCurrent;
            voltageLimitTextBox.Text = deviceOptions.VoltageLimit;
            currentLimitTextBox.Text = deviceOptions.CurrentLimit;
            // The control's range is 0 to 1000, with the maximum set in InitializeComponent, so a
            // stored time span outside it makes this assignment throw.
            dataLoggingTimeSpanNumericUpDown.Value = (decimal)deviceOptions.DataLoggingTimeSpan;
        }

        public override void WriteOptions(object optionsData)
        {
            PowerSupplyDeviceOptions deviceOptions = DeviceOptions(optionsData);
            deviceOptions.Active = activeCheckBox.Checked;
            deviceOptions.Ident = identTextBox.Text;
            deviceOptions.CardName = cardNameTextBox.Text;
            deviceOptions.OutputVoltage = outputVoltageTextBox.Text;
            deviceOptions.OutputCurrent = outputCurrentTextBox.Text;
            deviceOptions.VoltageLimit = voltageLimitTextBox.Text;
            deviceOptions.CurrentLimit = currentLimitTextBox.Text;
            // The edited time span goes back as a double; the text fields above are stored exactly
            // as typed.
            deviceOptions.DataLoggingTimeSpan = (double)dataLoggingTimeSpanNumericUpDown.Value;
        }

        private void InitializeComponent()
        {
            this.activeCheckBox = new System.Windows.Forms.CheckBox();
            this.identLabel = new System.Windows.Forms.Label();
            this.identTextBox = new System.Windows.Forms.TextBox();
            this.cardNameLabel = new System.Windows.Forms.Label();
            this.cardNameTextBox = new System.Windows.Forms.TextBox();
            this.outputVoltageLabel = new System.Windows.Forms.Label();
            this.outputVoltageTextBox = new System.Windows.Forms.TextBox();
            this.outputCurrentLabel = new System.Windows.Forms.Label();
            this.outputCurrentTextBox = new System.Windows.Forms.TextBox();
            this.voltageLimitLabel = new System.Windows.Forms.Label();
            this.voltageLimitTextBox = new System.Windows.Forms.TextBox();
            this.currentLimitLabel = new System.Windows.Forms.Label();
            this.currentLimitTextBox = new System.Windows.Forms.TextBox();
            this.dataLoggingTimeSpanLabel = new System.Windows.Forms.Label();
            this.dataLoggingTimeSpanNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.SuspendLayout();
            // 
            // activeCheckBox
            // 
            this.activeCheckBox.Location = new System.Drawing.Point(12, 12);
            this.activeCheckBox.Name = "activeCheckBox";
            this.activeCheckBox.Size = new System.Drawing.Size(150, 20);
            this.activeCheckBox.TabIndex = 0;
            this.activeCheckBox.Text = "Active";
            // 
            // identLabel
            // 
            this.identLabel.AutoSize = true;
            this.identLabel.Location = new System.Drawing.Point(12, 42);
            this.identLabel.Name = "identLabel";
            this.identLabel.TabIndex = 1;
            this.identLabel.Text = "Ident";
            // 
            // identTextBox
            // 
            this.identTextBox.Location = new System.Drawing.Point(150, 39);
            this.identTextBox.Name = "identTextBox";
            this.identTextBox.Size = new System.Drawing.Size(150, 20);
            this.identTextBox.TabIndex = 2;
            // 
            // cardNameLabel
            // 
            this.cardNameLabel.AutoSize = true;
            this.cardNameLabel.Location = new System.Drawing.Point(12, 69);
            this.cardNameLabel.Name = "cardNameLabel";
            this.cardNameLabel.TabIndex = 3;
            this.cardNameLabel.Text = "Card name";
            // 
            // cardNameTextBox
            // 
            this.cardNameTextBox.Location = new System.Drawing.Point(150, 66);
            this.cardNameTextBox.Name = "cardNameTextBox";
            this.cardNameTextBox.Size = new System.Drawing.Size(150, 20);
            this.cardNameTextBox.TabIndex = 4;
            // 
            // outputVoltageLabel
            // 
            this.outputVoltageLabel.AutoSize = true;
            this.outputVoltageLabel.Location = new System.Drawing.Point(12, 96);
            this.outputVoltageLabel.Name = "outputVoltageLabel";
            this.outputVoltageLabel.TabIndex = 5;
            this.outputVoltageLabel.Text = "Output voltage (V)";
            // 
            // outputVoltageTextBox
            // 
            this.outputVoltageTextBox.Location = new System.Drawing.Point(150, 93);
            this.outputVoltageTextBox.Name = "outputVoltageTextBox";
            this.outputVoltageTextBox.Size = new System.Drawing.Size(150, 20);
            this.outputVoltageTextBox.TabIndex = 6;
            // 
            // outputCurrentLabel
            // 
            this.outputCurrentLabel.AutoSize = true;
            this.outputCurrentLabel.Location = new System.Drawing.Point(12, 123);
            this.outputCurrentLabel.Name = "outputCurrentLabel";
            this.outputCurrentLabel.TabIndex = 7;
            this.outputCurrentLabel.Text = "Output current (A)";
            // 
            // outputCurrentTextBox
            // 
            this.outputCurrentTextBox.Location = new System.Drawing.Point(150, 120);
            this.outputCurrentTextBox.Name = "outputCurrentTextBox";
            this.outputCurrentTextBox.Size = new System.Drawing.Size(150, 20);
            this.outputCurrentTextBox.TabIndex = 8;
            // 
            // voltageLimitLabel
            // 
            this.voltageLimitLabel.AutoSize = true;
            this.voltageLimitLabel.Location = new System.Drawing.Point(12, 150);
            this.voltageLimitLabel.Name = "voltageLimitLabel";
            this.voltageLimitLabel.TabIndex = 9;
            this.voltageLimitLabel.Text = "Voltage limit (V)";
            // 
            // voltageLimitTextBox
            // 
            this.voltageLimitTextBox.Location = new System.Drawing.Point(150, 147);
            this.voltageLimitTextBox.Name = "voltageLimitTextBox";
            this.voltageLimitTextBox.Size = new System.Drawing.Size(150, 20);
            this.voltageLimitTextBox.TabIndex = 10;
            // 
            // currentLimitLabel
            // 
            this.currentLimitLabel.AutoSize = true;
            this.currentLimitLabel.Location = new System.Drawing.Point(12, 177);
            this.currentLimitLabel.Name = "currentLimitLabel";
            this.currentLimitLabel.TabIndex = 11;
            this.currentLimitLabel.Text = "Current limit (A)";
            // 
            // currentLimitTextBox
            // 
            this.currentLimitTextBox.Location = new System.Drawing.Point(150, 174);
            this.currentLimitTextBox.Name = "currentLimitTextBox";
            this.currentLimitTextBox.Size = new System.Drawing.Size(150, 20);
            this.currentLimitTextBox.TabIndex = 12;
            // 
            // dataLoggingTimeSpanLabel
            // 
            this.dataLoggingTimeSpanLabel.AutoSize = true;
            this.dataLoggingTimeSpanLabel.Location = new System.Drawing.Point(12, 204);
            this.dataLoggingTimeSpanLabel.Name = "dataLoggingTimeSpanLabel";
            this.dataLoggingTimeSpanLabel.TabIndex = 13;
            this.dataLoggingTimeSpanLabel.Text = "Data logging time span (h)";
            // 
            // dataLoggingTimeSpanNumericUpDown
            // 
            this.dataLoggingTimeSpanNumericUpDown.Location = new System.Drawing.Point(150, 201);
            this.dataLoggingTimeSpanNumericUpDown.Name = "dataLoggingTimeSpanNumericUpDown";
            this.dataLoggingTimeSpanNumericUpDown.Size = new System.Drawing.Size(150, 20);
            this.dataLoggingTimeSpanNumericUpDown.TabIndex = 14;
            this.dataLoggingTimeSpanNumericUpDown.DecimalPlaces = 2;
            this.dataLoggingTimeSpanNumericUpDown.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            // 
            // PowerSupplyOptionsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.activeCheckBox);
            this.Controls.Add(this.identLabel);
            this.Controls.Add(this.identTextBox);
            this.Controls.Add(this.cardNameLabel);
            this.Controls.Add(this.cardNameTextBox);
            this.Controls.Add(this.outputVoltageLabel);
            this.Controls.Add(this.outputVoltageTextBox);
            this.Controls.Add(this.outputCurrentLabel);
            this.Controls.Add(this.outputCurrentTextBox);
            this.Controls.Add(this.voltageLimitLabel);
            this.Controls.Add(this.voltageLimitTextBox);
            this.Controls.Add(this.currentLimitLabel);
            this.Controls.Add(this.currentLimitTextBox);
            this.Controls.Add(this.dataLoggingTimeSpanLabel);
            this.Controls.Add(this.dataLoggingTimeSpanNumericUpDown);
            this.Name = "PowerSupplyOptionsControl";
            this.Size = new System.Drawing.Size(320, 240);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
