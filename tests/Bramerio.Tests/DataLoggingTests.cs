/*
 * Checks the data-logging card's ring buffer in two settings: inside a running program, where each
 * supply poll hands it a reading, and built alone as PowerSupply builds it, fed directly through
 * SetData and SetEvent. The time span fixes the number of slots. While logging is on, the card
 * stores the values of calls distance + 1, 2 * distance + 1 and so on, and wraps once the slots
 * are full. GetStream returns the raw slots, while the report lists them oldest first. Remote
 * events switch logging; the query flag only answers, without acting.
 */
using System.Data;
using System.Linq;
using System.Resources;
using LORREVEX.Forms;
using LORREVEX.Framework.Forms;
using LORREVEX.Framework.Logger;
using LORREVEX.Framework.Options;
using LORREVEX.Framework.Visualization;
using Xunit;

namespace Bramerio.Tests
{
    public class DataLoggingTests
    {
        /// <summary>A data-logging card as PowerSupply makes it, for a 30 V / 5 A supply.</summary>
        private static DataLogging NewDataLogging(double dataLoggingTimeSpan)
        {
            var rm = new ResourceManager("LORREVEX.PowerSupplyStrings", typeof(LORREVEX.Bramerio).Assembly);
            // Uses its own Logger and Trace, so no running program is needed; the time span is the
            // only value the tests vary.
            return new DataLogging(new Logger(), new Trace(), "DataLogging0", "Power supply 1 data logging", 0,
                new CardParameter(), rm, 30, 5, dataLoggingTimeSpan);
        }

        private static double[] Stream(DataLogging dataLogging, string name)
        {
            double[] values;
            // A known stream answers 1; the third argument false asks for the data itself rather
            // than a query.
            Assert.Equal(1, dataLogging.GetStream(name, out values, false, false));
            return values;
        }

        [Fact]
        public void StartedLoggingKeepsThePolledReadingsUntilStop()
        {
            using (TestProgram program = TestProgram.Start())
            {
                PowerSupply powerSupply = program.StartedSupply();
                DataLogging dataLogging = powerSupply.DataLogging;
                powerSupply.aimVoltageOutputControl.Value = 15;
                powerSupply.aimCurrentOutputControl.Value = 2;
                powerSupply.PowerOn();
                // Logging runs from the run click to the stop click, and the poll after stop must
                // not add a sample.
                TestProgram.Click(dataLogging, "runButton");
                for (int poll = 0; poll < 3; poll++)
                    TestProgram.Poll(powerSupply);
                TestProgram.Click(dataLogging, "stopButton");
                TestProgram.Poll(powerSupply);

                double[] voltages = Stream(dataLogging, "UmonDataLogging");
                // Three polls give two samples, because the first call after logging starts is
                // skipped; the third slot stays 0.
                Assert.Equal(4500, voltages.Length);
                Assert.All(voltages.Take(2), voltage => Assert.InRange(voltage, 14.95, 15.05));
                Assert.Equal(0, voltages[2]);
                // The set-point stream fills the same slots.
                Assert.Equal(new[] { 15.0, 15.0, 0 }, Stream(dataLogging, "UaimDataLogging").Take(3));
                Assert.InRange(Stream(dataLogging, "ImonDataLogging")[1], 1.95, 2.05);
                // The display's offset equals the number of samples stored so far, which is 2.
                Assert.Equal(2, TestProgram.Field<DataDisplay>(dataLogging, "dataDisplay").Data.Offset);

                DataTable report = dataLogging.GetReportData().Tables[0];
                // The report has one row per slot. While the buffer is not full, the empty slots
                // come first, so row 0 is 0 and the last row, 4499, holds the newest sample.
                Assert.Equal(4500, report.Rows.Count);
                Assert.Equal(15.0, (double)report.Rows[4499]["AimVoltage"]);
                Assert.Equal(0.0, (double)report.Rows[0]["AimVoltage"]);
                // The report carries one parameter, named "Device" plus the card's title and
                // holding the card's text.
                NameValueParameter parameter = dataLogging.GetReportParameter().Single();
                Assert.Equal("Device" + dataLogging.Title, parameter.Name);
                Assert.Equal(dataLogging.Text, parameter.Value);
            }
        }

        [Fact]
        public void RemoteEventsSwitchLoggingAndAQueryOnlyCounts()
        {
            DataLogging dataLogging = NewDataLogging(0.5);
            // With the query flag set, the call answers 1 but does not switch logging on, so the
            // next two calls store nothing.
            Assert.Equal(1, dataLogging.SetEvent("DataLoggingOn", true, false));
            // PowerOn is not an event of this card and answers 0.
            Assert.Equal(0, dataLogging.SetEvent("PowerOn", false, false));
            dataLogging.SetData(1, 1, 1);
            dataLogging.SetData(2, 2, 2);
            Assert.Equal(0, Stream(dataLogging, "UmonDataLogging")[0]);

            // Logging is now really on: call 1 is skipped and call 2 lands in slot 0. After
            // DataLoggingOff, call 3 is not stored, which gives 2 and then 0.
            Assert.Equal(1, dataLogging.SetEvent("DataLoggingOn", false, false));
            dataLogging.SetData(1, 1, 1);
            dataLogging.SetData(2, 2, 2);
            Assert.Equal(1, dataLogging.SetEvent("DataLoggingOff", false, false));
            dataLogging.SetData(3, 3, 3);
            Assert.Equal(new[] { 2.0, 0 }, Stream(dataLogging, "UmonDataLogging").Take(2));

            double[] queried;
            // A query on a known stream answers 1, with every value 0; an unknown name such as
            // "Umon" answers 0.
            Assert.Equal(1, dataLogging.GetStream("UmonDataLogging", out queried, true, false));
            Assert.All(queried, value => Assert.Equal(0, value));
            Assert.Equal(0, dataLogging.GetStream("Umon", out queried, false, false));
        }

        /// <summary>
        /// Span 12 gives 2000 slots and a distance of 54, since 2000 * 54 = 108000 = 4500 * 12 /
        /// 0.5. Span 0.25 gives 4500 * 0.25 / 0.5 = 2250 slots and a distance of 1.
        /// </summary>
        [Theory]
        [InlineData(12, 2000, 54)]
        [InlineData(0.25, 2250, 1)]
        public void TimeSpanSetsTheBufferLengthAndKeepsOneSampleInDistanceCalls(double span, int slots, int distance)
        {
            DataLogging dataLogging = NewDataLogging(span);
            dataLogging.SetEvent("DataLoggingOn", false, false);
            for (int call = 1; call <= distance; call++)
                dataLogging.SetData(call, 0, 0);
            // After distance calls nothing is stored yet. For distance 54, the first two samples
            // are those of calls 55 and 109.
            Assert.Equal(0, Stream(dataLogging, "UmonDataLogging")[0]);
            for (int call = distance + 1; call <= 2 * distance + 1; call++)
                dataLogging.SetData(call, 0, 0);

            double[] voltages = Stream(dataLogging, "UmonDataLogging");
            Assert.Equal(slots, voltages.Length);
            Assert.Equal(new double[] { distance + 1, 2 * distance + 1, 0 }, voltages.Take(3));
        }

        [Fact]
        public void ZeroTimeSpanKeepsNothing()
        {
            // With no time span the buffer has no slots, so the calls store nothing and the report
            // has no rows.
            DataLogging dataLogging = NewDataLogging(0);
            dataLogging.SetEvent("DataLoggingOn", false, false);
            dataLogging.SetData(1, 1, 1);
            dataLogging.SetData(2, 2, 2);

            Assert.Empty(Stream(dataLogging, "UmonDataLogging"));
            Assert.Equal(0, dataLogging.GetReportData().Tables[0].Rows.Count);
        }

        [Fact]
        public void FullBufferWrapsAndTheReportStaysOldestFirst()
        {
            // 1/512 h gives 4500 * (1/512) / 0.5 = 17.6, so 17 slots.
            DataLogging dataLogging = NewDataLogging(1.0 / 512);
            dataLogging.SetEvent("DataLoggingOn", false, false);
            // Of calls 0 to 20, call 0 is skipped and calls 1 to 20 go in. Values 18, 19 and 20
            // wrap round and overwrite slots 0 to 2, so slot 3 still holds 4.
            for (int call = 0; call <= 20; call++)
                dataLogging.SetData(call, 0, 0);

            double[] voltages = Stream(dataLogging, "UmonDataLogging");
            Assert.Equal(17, voltages.Length);
            Assert.Equal(new double[] { 18, 19, 20, 4 }, voltages.Take(4));
            // The report starts at the oldest kept sample, 4, and runs through 20, which makes 17
            // rows.
            Assert.Equal(Enumerable.Range(4, 17).Select(value => (double)value),
                dataLogging.GetReportData().Tables[0].Rows.Cast<DataRow>().Select(row => (double)row["Voltage"]));
        }
    }
}
