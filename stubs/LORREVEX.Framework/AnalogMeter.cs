// Stand-in for the LORREVEX framework's analog meter, which can't be had: a card that shows its
// caption, the last value with its unit, and the scale it was given.
using System.Drawing;
using System.Windows.Forms;
using LORREVEX.Framework.Forms;
using LORREVEX.Framework.Options;

namespace LORREVEX.Framework
{
    public class AnalogMeter : Card
    {
        private readonly Label captionLabel = new Label { Dock = DockStyle.Top, Height = 30, TextAlign = ContentAlignment.MiddleCenter };
        private readonly Label valueLabel = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };
        private readonly Label scaleLabel = new Label { Dock = DockStyle.Bottom, Height = 24, TextAlign = ContentAlignment.MiddleCenter };
        private string scaleText = string.Empty;
        private int scaleTicks;

        public AnalogMeter(global::LORREVEX.Framework.Logger.Logger logger, string persistString, string title, int instance)
            : base(logger, new Trace(), persistString, title, instance, new CardParameter())
        {
            valueLabel.Font = new Font(FontFamily.GenericSansSerif, 28F);
            Controls.Add(valueLabel);
            Controls.Add(captionLabel);
            Controls.Add(scaleLabel);
        }

        /// <summary>Shows value in valueFormat with its unit on a scale from minimum to maximum.</summary>
        public void SetValue(double value, double maximum, double minimum, string unit, string minimumFormat,
            string maximumFormat, int labelCount, string valueFormat)
        {
            valueLabel.Text = value.ToString(valueFormat) + " " + unit;
            scaleText = minimum.ToString(minimumFormat) + " .. " + maximum.ToString(maximumFormat) + " " + unit;
            ShowScale();
        }

        public void SetCaption(string caption)
        {
            captionLabel.Text = caption;
        }

        public void SetScaleTicks(int ticks)
        {
            scaleTicks = ticks;
            ShowScale();
        }

        private void ShowScale()
        {
            scaleLabel.Text = scaleText + ", " + scaleTicks + " ticks";
        }
    }
}
