namespace LORREVEX.Forms
{
  partial class PowerSupply
  {
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PowerSupply));
      this.splitContainer1 = new System.Windows.Forms.SplitContainer();
      this.aimSettingsGroupBox = new System.Windows.Forms.GroupBox();
      this.aimVoltageOutputControl = new LORREVEX.Framework.Visualization.AnalogOutputControl();
      this.aimCurrentOutputControl = new LORREVEX.Framework.Visualization.AnalogOutputControl();
      this.onOffpictureBox = new System.Windows.Forms.PictureBox();
      this.onButton = new LORREVEX.Framework.Controls.LORREVEXButton();
      this.currentValuesGroupBox = new System.Windows.Forms.GroupBox();
      this.currentCurrentInputControl = new LORREVEX.Framework.Visualization.AnalogInputControl();
      this.currentVoltageInputControl = new LORREVEX.Framework.Visualization.AnalogInputControl();
      this.offButton = new LORREVEX.Framework.Controls.LORREVEXButton();
      this.watchdogTimer = new System.Windows.Forms.Timer(this.components);
      this.GetPowerSupplyTimer = new System.Windows.Forms.Timer(this.components);
      this.splitContainer1.Panel1.SuspendLayout();
      this.splitContainer1.Panel2.SuspendLayout();
      this.splitContainer1.SuspendLayout();
      this.aimSettingsGroupBox.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.onOffpictureBox)).BeginInit();
      this.currentValuesGroupBox.SuspendLayout();
      this.SuspendLayout();
      // 
      // splitContainer1
      // 
      resources.ApplyResources(this.splitContainer1, "splitContainer1");
      this.splitContainer1.MinimumSize = new System.Drawing.Size(404, 135);
      this.splitContainer1.Name = "splitContainer1";
      // 
      // splitContainer1.Panel1
      // 
      this.splitContainer1.Panel1.Controls.Add(this.aimSettingsGroupBox);
      this.splitContainer1.Panel1.Controls.Add(this.onOffpictureBox);
      this.splitContainer1.Panel1.Controls.Add(this.onButton);
      // 
      // splitContainer1.Panel2
      // 
      this.splitContainer1.Panel2.Controls.Add(this.currentValuesGroupBox);
      this.splitContainer1.Panel2.Controls.Add(this.offButton);
      // 
      // aimSettingsGroupBox
      // 
      resources.ApplyResources(this.aimSettingsGroupBox, "aimSettingsGroupBox");
      this.aimSettingsGroupBox.Controls.Add(this.aimVoltageOutputControl);
      this.aimSettingsGroupBox.Controls.Add(this.aimCurrentOutputControl);
      this.aimSettingsGroupBox.Name = "aimSettingsGroupBox";
      this.aimSettingsGroupBox.TabStop = false;
      // 
      // aimVoltageOutputControl
      // 
      this.aimVoltageOutputControl.AllowedTestMode = LORREVEX.Framework.Options.TestMode.All;
      this.aimVoltageOutputControl.AllowedUserLevel = LORREVEX.Framework.Options.UserLevel.Operator;
      resources.ApplyResources(this.aimVoltageOutputControl, "aimVoltageOutputControl");
      this.aimVoltageOutputControl.Comment = "Voltage";
      this.aimVoltageOutputControl.CommentVisible = true;
      this.aimVoltageOutputControl.DecimalPlaces = 3;
      this.aimVoltageOutputControl.DefaultName = "";
      this.aimVoltageOutputControl.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
      this.aimVoltageOutputControl.Index = 0;
      this.aimVoltageOutputControl.IndexVisible = false;
      this.aimVoltageOutputControl.Maximum = new decimal(new int[] {
            24,
            0,
            0,
            0});
      this.aimVoltageOutputControl.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.aimVoltageOutputControl.MinimumSize = new System.Drawing.Size(0, 25);
      this.aimVoltageOutputControl.Name = "aimVoltageOutputControl";
      this.aimVoltageOutputControl.Range = null;
      this.aimVoltageOutputControl.RangeIndex = -1;
      this.aimVoltageOutputControl.Ranges = new LORREVEX.Framework.Options.Range[0];
      this.aimVoltageOutputControl.RangeVisible = false;
      this.aimVoltageOutputControl.ReadOnly = false;
      this.aimVoltageOutputControl.TestMode = LORREVEX.Framework.Options.TestMode.All;
      this.aimVoltageOutputControl.UnitVisible = true;
      this.aimVoltageOutputControl.UserLevel = LORREVEX.Framework.Options.UserLevel.Operator;
      this.aimVoltageOutputControl.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.aimVoltageOutputControl.ValuePanelWidth = 80;
      this.aimVoltageOutputControl.StateChanged += this.AimVoltageOutputControlStateChanged;
      // 
      // aimCurrentOutputControl
      // 
      this.aimCurrentOutputControl.AllowedTestMode = LORREVEX.Framework.Options.TestMode.All;
      this.aimCurrentOutputControl.AllowedUserLevel = LORREVEX.Framework.Options.UserLevel.Operator;
      resources.ApplyResources(this.aimCurrentOutputControl, "aimCurrentOutputControl");
      this.aimCurrentOutputControl.Comment = "Current";
      this.aimCurrentOutputControl.CommentVisible = true;
      this.aimCurrentOutputControl.DecimalPlaces = 3;
      this.aimCurrentOutputControl.DefaultName = "";
      this.aimCurrentOutputControl.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
      this.aimCurrentOutputControl.Index = 0;
      this.aimCurrentOutputControl.IndexVisible = false;
      this.aimCurrentOutputControl.Maximum = new decimal(new int[] {
            24,
            0,
            0,
            0});
      this.aimCurrentOutputControl.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.aimCurrentOutputControl.MinimumSize = new System.Drawing.Size(0, 25);
      this.aimCurrentOutputControl.Name = "aimCurrentOutputControl";
      this.aimCurrentOutputControl.Range = null;
      this.aimCurrentOutputControl.RangeIndex = -1;
      this.aimCurrentOutputControl.Ranges = new LORREVEX.Framework.Options.Range[0];
      this.aimCurrentOutputControl.RangeVisible = false;
      this.aimCurrentOutputControl.ReadOnly = false;
      this.aimCurrentOutputControl.TestMode = LORREVEX.Framework.Options.TestMode.All;
      this.aimCurrentOutputControl.UnitVisible = true;
      this.aimCurrentOutputControl.UserLevel = LORREVEX.Framework.Options.UserLevel.Operator;
      this.aimCurrentOutputControl.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.aimCurrentOutputControl.ValuePanelWidth = 80;
      this.aimCurrentOutputControl.StateChanged += this.AimCurrentOutputControlStateChanged;
      // 
      // onOffpictureBox
      // 
      this.onOffpictureBox.BackColor = System.Drawing.Color.Transparent;
      resources.ApplyResources(this.onOffpictureBox, "onOffpictureBox");
      this.onOffpictureBox.Image = global::LORREVEX.Properties.Resources.green_off_16;
      this.onOffpictureBox.Name = "onOffpictureBox";
      this.onOffpictureBox.TabStop = false;
      // 
      // onButton
      // 
      this.onButton.AllowedTestMode = LORREVEX.Framework.Options.TestMode.All;
      this.onButton.AllowedUserLevel = LORREVEX.Framework.Options.UserLevel.Operator;
      resources.ApplyResources(this.onButton, "onButton");
      this.onButton.Name = "onButton";
      this.onButton.TestMode = LORREVEX.Framework.Options.TestMode.All;
      this.onButton.UserLevel = LORREVEX.Framework.Options.UserLevel.Operator;
      this.onButton.UseVisualStyleBackColor = true;
      this.onButton.Click += new System.EventHandler(this.OnButtonClick);
      // 
      // currentValuesGroupBox
      // 
      resources.ApplyResources(this.currentValuesGroupBox, "currentValuesGroupBox");
      this.currentValuesGroupBox.Controls.Add(this.currentCurrentInputControl);
      this.currentValuesGroupBox.Controls.Add(this.currentVoltageInputControl);
      this.currentValuesGroupBox.Name = "currentValuesGroupBox";
      this.currentValuesGroupBox.TabStop = false;
      // 
      // currentCurrentInputControl
      // 
      this.currentCurrentInputControl.AllowedTestMode = LORREVEX.Framework.Options.TestMode.All;
      this.currentCurrentInputControl.AllowedUserLevel = LORREVEX.Framework.Options.UserLevel.Operator;
      resources.ApplyResources(this.currentCurrentInputControl, "currentCurrentInputControl");
      this.currentCurrentInputControl.Comment = "Current";
      this.currentCurrentInputControl.CommentVisible = true;
      this.currentCurrentInputControl.DefaultName = "";
      this.currentCurrentInputControl.DirectUpdateMode = false;
      this.currentCurrentInputControl.Format = "0.0000";
      this.currentCurrentInputControl.Index = 0;
      this.currentCurrentInputControl.IndexVisible = false;
      this.currentCurrentInputControl.MinimumSize = new System.Drawing.Size(0, 25);
      this.currentCurrentInputControl.Name = "currentCurrentInputControl";
      this.currentCurrentInputControl.Overflow = false;
      this.currentCurrentInputControl.Range = null;
      this.currentCurrentInputControl.RangeIndex = -1;
      this.currentCurrentInputControl.Ranges = new LORREVEX.Framework.Options.Range[0];
      this.currentCurrentInputControl.RangeVisible = false;
      this.currentCurrentInputControl.ReadOnly = false;
      this.currentCurrentInputControl.TestMode = LORREVEX.Framework.Options.TestMode.All;
      this.currentCurrentInputControl.UnitVisible = true;
      this.currentCurrentInputControl.UserLevel = LORREVEX.Framework.Options.UserLevel.Operator;
      this.currentCurrentInputControl.Value = 0D;
      this.currentCurrentInputControl.ValuePanelWidth = 65;
      // 
      // currentVoltageInputControl
      // 
      this.currentVoltageInputControl.AllowedTestMode = LORREVEX.Framework.Options.TestMode.All;
      this.currentVoltageInputControl.AllowedUserLevel = LORREVEX.Framework.Options.UserLevel.Operator;
      resources.ApplyResources(this.currentVoltageInputControl, "currentVoltageInputControl");
      this.currentVoltageInputControl.Comment = "Voltage";
      this.currentVoltageInputControl.CommentVisible = true;
      this.currentVoltageInputControl.DefaultName = "";
      this.currentVoltageInputControl.DirectUpdateMode = false;
      this.currentVoltageInputControl.Format = "0.0000";
      this.currentVoltageInputControl.Index = 0;
      this.currentVoltageInputControl.IndexVisible = false;
      this.currentVoltageInputControl.MinimumSize = new System.Drawing.Size(0, 25);
      this.currentVoltageInputControl.Name = "currentVoltageInputControl";
      this.currentVoltageInputControl.Overflow = false;
      this.currentVoltageInputControl.Range = null;
      this.currentVoltageInputControl.RangeIndex = -1;
      this.currentVoltageInputControl.Ranges = new LORREVEX.Framework.Options.Range[0];
      this.currentVoltageInputControl.RangeVisible = false;
      this.currentVoltageInputControl.ReadOnly = false;
      this.currentVoltageInputControl.TestMode = LORREVEX.Framework.Options.TestMode.All;
      this.currentVoltageInputControl.UnitVisible = true;
      this.currentVoltageInputControl.UserLevel = LORREVEX.Framework.Options.UserLevel.Operator;
      this.currentVoltageInputControl.Value = 0D;
      this.currentVoltageInputControl.ValuePanelWidth = 65;
      // 
      // offButton
      // 
      this.offButton.AllowedTestMode = LORREVEX.Framework.Options.TestMode.All;
      this.offButton.AllowedUserLevel = LORREVEX.Framework.Options.UserLevel.Operator;
      resources.ApplyResources(this.offButton, "offButton");
      this.offButton.Name = "offButton";
      this.offButton.TestMode = LORREVEX.Framework.Options.TestMode.All;
      this.offButton.UserLevel = LORREVEX.Framework.Options.UserLevel.Operator;
      this.offButton.UseVisualStyleBackColor = true;
      this.offButton.Click += new System.EventHandler(this.OffButtonClick);
      // 
      // watchdogTimer
      // 
      this.watchdogTimer.Interval = 800;
      this.watchdogTimer.Tick += new System.EventHandler(this.WatchdogTick);
      // 
      // GetPowerSupplyTimer
      // 
      this.GetPowerSupplyTimer.Interval = 400;
      this.GetPowerSupplyTimer.Tick += new System.EventHandler(this.GetPowerSupplyTimerTick);
      // 
      // PowerSupply
      // 
      resources.ApplyResources(this, "$this");
      this.Controls.Add(this.splitContainer1);
      this.Name = "PowerSupply";
      this.ShowIcon = false;
      this.splitContainer1.Panel1.ResumeLayout(false);
      this.splitContainer1.Panel2.ResumeLayout(false);
      this.splitContainer1.ResumeLayout(false);
      this.aimSettingsGroupBox.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.onOffpictureBox)).EndInit();
      this.currentValuesGroupBox.ResumeLayout(false);
      this.ResumeLayout(false);
    }

    #endregion
  }
}
