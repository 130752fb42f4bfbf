// Stand-in for the LORREVEX framework's analog fields, which can't be had: a comment, the value
// and the unit of the chosen range side by side.
using System;
using System.Drawing;
using System.Windows.Forms;
using LORREVEX.Framework.Options;

namespace LORREVEX.Framework.Visualization
{
    /// <summary>What the output and the input field share: comment, unit and ranges.</summary>
    public abstract class AnalogControl : UserControl
    {
        private const int UnitWidth = 40;
        private readonly Label commentLabel = new Label { TextAlign = ContentAlignment.MiddleLeft };
        private readonly Label unitLabel = new Label { TextAlign = ContentAlignment.MiddleLeft };
        private readonly Control valueControl;
        private Range[] ranges = new Range[0];
        private int rangeIndex = -1;
        private int valuePanelWidth = 80;

        protected AnalogControl(Control valueControl)
        {
            this.valueControl = valueControl;
            Controls.Add(commentLabel);
            Controls.Add(valueControl);
            Controls.Add(unitLabel);
        }

        public string Comment
        {
            get { return commentLabel.Text; }
            set { commentLabel.Text = value; }
        }

        public bool CommentVisible { get; set; }
        public bool UnitVisible { get; set; }
        public TestMode AllowedTestMode { get; set; }
        public UserLevel AllowedUserLevel { get; set; }
        public TestMode TestMode { get; set; }
        public UserLevel UserLevel { get; set; }
        public string DefaultName { get; set; }
        public int Index { get; set; }
        public bool IndexVisible { get; set; }
        public bool RangeVisible { get; set; }
        public Range Range { get; set; }

        public Range[] Ranges
        {
            get { return ranges; }
            set
            {
                ranges = value;
                ShowUnit();
            }
        }

        public int RangeIndex
        {
            get { return rangeIndex; }
            set
            {
                rangeIndex = value;
                ShowUnit();
            }
        }

        public int ValuePanelWidth
        {
            get { return valuePanelWidth; }
            set
            {
                valuePanelWidth = value;
                PerformLayout();
            }
        }

        private void ShowUnit()
        {
            unitLabel.Text = rangeIndex >= 0 && rangeIndex < ranges.Length ? ranges[rangeIndex].Unit : string.Empty;
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            int commentWidth = Math.Max(0, Width - valuePanelWidth - UnitWidth);
            commentLabel.SetBounds(0, 0, commentWidth, Height);
            valueControl.SetBounds(commentWidth, 0, valuePanelWidth, Height);
            unitLabel.SetBounds(commentWidth + valuePanelWidth, 0, UnitWidth, Height);
        }
    }

    /// <summary>A setpoint field; StateChanged is raised when its value changes.</summary>
    public class AnalogOutputControl : AnalogControl
    {
        private readonly NumericUpDown valueUpDown;

        public AnalogOutputControl() : this(new NumericUpDown())
        {
        }

        private AnalogOutputControl(NumericUpDown valueUpDown) : base(valueUpDown)
        {
            this.valueUpDown = valueUpDown;
            valueUpDown.ValueChanged += (sender, e) =>
            {
                EventHandler stateChanged = StateChanged;
                if (stateChanged != null)
                    stateChanged(this, EventArgs.Empty);
            };
        }

        public event EventHandler StateChanged;

        /// <summary>Like a NumericUpDown, a value outside Minimum..Maximum is refused.</summary>
        public decimal Value
        {
            get { return valueUpDown.Value; }
            set { valueUpDown.Value = value; }
        }

        public decimal Minimum
        {
            get { return valueUpDown.Minimum; }
            set { valueUpDown.Minimum = value; }
        }

        public decimal Maximum
        {
            get { return valueUpDown.Maximum; }
            set { valueUpDown.Maximum = value; }
        }

        public decimal Increment
        {
            get { return valueUpDown.Increment; }
            set { valueUpDown.Increment = value; }
        }

        public int DecimalPlaces
        {
            get { return valueUpDown.DecimalPlaces; }
            set { valueUpDown.DecimalPlaces = value; }
        }

        public bool ReadOnly
        {
            get { return valueUpDown.ReadOnly; }
            set { valueUpDown.ReadOnly = value; }
        }
    }

    /// <summary>A measured value, shown in its Format.</summary>
    public class AnalogInputControl : AnalogControl
    {
        private readonly TextBox valueTextBox;
        private double value;
        private string format = "0.000";

        public AnalogInputControl() : this(new TextBox { ReadOnly = true, TextAlign = HorizontalAlignment.Right })
        {
        }

        private AnalogInputControl(TextBox valueTextBox) : base(valueTextBox)
        {
            this.valueTextBox = valueTextBox;
            ShowValue();
        }

        public bool DirectUpdateMode { get; set; }
        public bool Overflow { get; set; }
        public bool ReadOnly { get; set; }

        public double Value
        {
            get { return value; }
            set
            {
                this.value = value;
                ShowValue();
            }
        }

        public string Format
        {
            get { return format; }
            set
            {
                format = value;
                ShowValue();
            }
        }

        private void ShowValue()
        {
            valueTextBox.Text = value.ToString(format);
        }
    }
}
