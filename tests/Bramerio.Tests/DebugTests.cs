/*
 * Operates the debug card through its buttons: connect, LED test, power on and off, a test that
 * writes the entered set points and shows the voltage and current read back, a watchdog timer, and
 * disconnect. The helper joins the two read-back fields with a space, so two empty fields give a
 * single space.
 */
using System;
using System.Windows.Forms;
using LORREVEX.Forms;
using LORREVEX.Framework.Hardware;
using LORREVEX.Framework.Visualization;
using Xunit;

namespace Bramerio.Tests
{
    public class DebugTests
    {
        /// <summary>
        /// Enters the Ureg and Ireg set points as text, clicks test and returns the card's two
        /// read-back fields.
        /// </summary>
        private static string Test(Debug debug, string uReg, string iReg)
        {
            TestProgram.Field<TextBox>(debug, "uRegTextBox").Text = uReg;
            TestProgram.Field<TextBox>(debug, "iRegTextBox").Text = iReg;
            TestProgram.Click(debug, "testButton");
            return TestProgram.Field<TextBox>(debug, "uMonTextBox").Text + " " + TestProgram.Field<TextBox>(debug, "iMonTextBox").Text;
        }

        private static double Read(Debug debug, string field)
        {
            return Convert.ToDouble(TestProgram.Field<TextBox>(debug, field).Text);
        }

        [Fact]
        public void TestWritesTheDacsAndReadsThemBackWhileTheOutputIsOn()
        {
            using (TestProgram program = TestProgram.Start())
            {
                Debug debug = program.Card<Debug>();
                TestProgram.Click(debug, "connectButton");
                TestProgram.Click(debug, "ledTestButton");
                TestProgram.Click(debug, "powerSupplyOnButton");
                // After the LED test and power-on, led1 is green; after power-off it turns red.
                Assert.Equal(LedType.Green, TestProgram.Field<Led>(debug, "led1").LedType);
                Test(debug, "10", "2");
                Assert.InRange(Read(debug, "uMonTextBox"), 9.9, 10.1);
                Assert.InRange(Read(debug, "iMonTextBox"), 1.98, 2.02);

                TestProgram.Click(debug, "powerSupplyOffButton");
                // With the output off, both read-backs are 0.
                Assert.Equal("0 0", Test(debug, "10", "2"));
                Assert.Equal(LedType.Red, TestProgram.Field<Led>(debug, "led1").LedType);
            }
        }

        [Fact]
        public void FailuresAreLoggedAndDisconnectEndsTheTests()
        {
            using (TestProgram program = TestProgram.Start())
            {
                Debug debug = program.Card<Debug>();
                TestProgram.Click(debug, "startWatchdogButton");
                // Before connecting, the watchdog button creates no timer.
                Assert.Null(TestProgram.Field<Timer>(debug, "watchdogTimer"));
                TestProgram.Click(debug, "connectButton");
                // "ten" does not parse. The click still returns normally, because the handler
                // keeps the exception in and writes its type name to the log.
                Test(debug, "ten", "2");
                Assert.Contains("FormatException", program.Log);

                TestProgram.Click(debug, "startWatchdogButton");
                Timer watchdog = TestProgram.Field<Timer>(debug, "watchdogTimer");
                Assert.True(watchdog.Enabled);
                TestProgram.Click(debug, "disconnectButton");
                // Disconnect stops the watchdog and drops the port; after that, test leaves both
                // fields empty.
                Assert.False(watchdog.Enabled);
                Assert.Null(TestProgram.Field<FtdiHardware>(debug, "port"));
                Assert.Equal(" ", Test(debug, "10", "2"));
            }
        }
    }
}
