// Stand-in for the LORREVEX framework's data display, which can't be had: it keeps the settings
// its callers make and draws each channel of Data as a line, from the oldest sample on.
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace LORREVEX.Framework.Visualization
{
    /// <summary>Channels of samples; Offset is the slot of the oldest one.</summary>
    public class BigDouble
    {
        public BigDouble(double[,] values)
        {
            Values = values;
        }

        public int Offset { get; set; }

        internal double[,] Values { get; private set; }
    }

    public class ZoomRanges
    {
        public string Name { get; set; }
        public double Minimum { get; set; }
        public double Maximum { get; set; }
    }

    public class DataDisplay : Control
    {
        public DataDisplay()
        {
            DoubleBuffered = true;
            DataColor = new[] { Color.LightGreen };
            DataNames = new string[0];
            AmplitudeViewMinimum = new double[0];
            AmplitudeViewMaximum = new double[0];
            TitleColor = Color.LightGreen;
            DrawTitle = true;
        }

        public BigDouble Data { get; set; }
        public string Title { get; set; }
        public string[] DataNames { get; set; }
        public Color[] DataColor { get; set; }
        public float DataColorWidth { get; set; }
        public Color TitleColor { get; set; }
        public bool DrawTitle { get; set; }
        public double[] AmplitudeViewMaximum { get; set; }
        public double[] AmplitudeViewMinimum { get; set; }
        public double AmplitudeMaximum { get; set; }
        public double AmplitudeMinimum { get; set; }
        public SmoothingMode SmoothingMode { get; set; }
        public bool ShowLegend { get; set; }

        public int AdjustParentAutoScrollMinSize { get; set; }
        public bool AllChannelsInOneGraph { get; set; }
        public int AmplitudeFormatDigits { get; set; }
        public double AmplitudeScaleMaximum { get; set; }
        public double AmplitudeScaleMinimum { get; set; }
        public string AmplitudeUnit { get; set; }
        public Color BoxColor { get; set; }
        public float BoxLineWidth { get; set; }
        public int Cursor1 { get; set; }
        public int Cursor1Channel { get; set; }
        public int Cursor2 { get; set; }
        public int Cursor2Channel { get; set; }
        public Color CursorColor { get; set; }
        public int CursorLineWidth { get; set; }
        public Color DataFillColor { get; set; }
        public bool DigitalIOMode { get; set; }
        public Color GridColor { get; set; }
        public float GridLineWidth { get; set; }
        public bool HideHoricontalScaleStartAndStop { get; set; }
        public double HistoryColorGradient { get; set; }
        public int HistoryCount { get; set; }
        public int HistoryXOffset { get; set; }
        public int HistoryYOffset { get; set; }
        public int[] HoricontalGridLines { get; set; }
        public Color HoricontalScaleColor { get; set; }
        public int HoricontalScaleStepWidth { get; set; }
        public bool ImportEnabled { get; set; }
        public int ImportFilterIndex { get; set; }
        public string InstanceName { get; set; }
        public bool InternalTrigger { get; set; }
        public bool InternalTriggerEnabled { get; set; }
        public double InternalTriggerLevel { get; set; }
        public bool LogAmplitude { get; set; }
        public bool LogTime { get; set; }
        public bool LogTimeEnabled { get; set; }
        public double LowerTrigger { get; set; }
        public bool OptimizeDrawing { get; set; }
        public int SampleRate { get; set; }
        public double[] ScaleFactor { get; set; }
        public Font ScaleFont { get; set; }
        public double ScaleSpace { get; set; }
        public double ScaleSpaceMinimum { get; set; }
        public bool Show3D { get; set; }
        public bool Show3DEnabled { get; set; }
        public bool ShowBoxes { get; set; }
        public bool ShowGrid { get; set; }
        public bool ShowScales { get; set; }
        public bool ShowStairs { get; set; }
        public bool ShowTrigger { get; set; }
        public bool ShowTriggerEnabled { get; set; }
        public string TimeFormat { get; set; }
        public int TimeRangeMaximumCount { get; set; }
        public double TimeScaleMaximum { get; set; }
        public double TimeScaleMinimum { get; set; }
        public bool TimeScrollBarEnabled { get; set; }
        public string TimeUnit { get; set; }
        public double TimeViewMaximum { get; set; }
        public double TimeViewMinimum { get; set; }
        public Color TriggerColor { get; set; }
        public float TriggerLineWidth { get; set; }
        public double TriggerPoint { get; set; }
        public double UpperTrigger { get; set; }
        public int[] VerticalGridLines { get; set; }
        public Color VerticalScaleColor { get; set; }
        public int VerticalScaleStepWidth { get; set; }
        public ZoomRanges[] ZoomRanges { get; set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics graphics = e.Graphics;
            graphics.SmoothingMode = SmoothingMode;
            graphics.Clear(BackColor);
            if (DrawTitle && Title != null)
            {
                using (var titleBrush = new SolidBrush(TitleColor))
                    graphics.DrawString(Title, Font, titleBrush, 4, 4);
            }
            if (Data == null)
                return;
            double[,] values = Data.Values;
            int count = values.GetLength(1);
            if (count < 2)
                return;
            for (int channel = 0; channel < values.GetLength(0); channel++)
            {
                double minimum = channel < AmplitudeViewMinimum.Length ? AmplitudeViewMinimum[channel] : AmplitudeMinimum;
                double maximum = channel < AmplitudeViewMaximum.Length ? AmplitudeViewMaximum[channel] : AmplitudeMaximum;
                if (maximum <= minimum)
                    continue;
                var points = new PointF[count];
                for (int index = 0; index < count; index++)
                {
                    double value = values[channel, (Data.Offset + index) % count];
                    points[index] = new PointF(
                        (float)(index * (Width - 1.0) / (count - 1)),
                        (float)((Height - 1) * (1 - (value - minimum) / (maximum - minimum))));
                }
                Color color = DataColor[channel % DataColor.Length];
                using (var pen = new Pen(color, DataColorWidth))
                    graphics.DrawLines(pen, points);
                if (ShowLegend && channel < DataNames.Length)
                {
                    using (var legendBrush = new SolidBrush(color))
                        graphics.DrawString(DataNames[channel], Font, legendBrush, Width - 100, 4 + 14 * channel);
                }
            }
        }
    }
}
