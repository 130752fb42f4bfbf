// Stand-in for the LORREVEX framework's LED, which can't be had: a filled dot.
using System.Drawing;
using System.Windows.Forms;

namespace LORREVEX.Framework.Visualization
{
    public enum LedType
    {
        Red,
        Green,
    }

    public class Led : Control
    {
        private LedType ledType;

        public LedType LedType
        {
            get { return ledType; }
            set
            {
                ledType = value;
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (var brush = new SolidBrush(ledType == LedType.Green ? Color.LimeGreen : Color.Red))
                e.Graphics.FillEllipse(brush, 0, 0, Width - 1, Height - 1);
        }
    }
}
