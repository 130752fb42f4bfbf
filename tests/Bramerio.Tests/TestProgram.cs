using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using LORREVEX;
using LORREVEX.Forms;
using LORREVEX.Framework.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Bramerio.Tests
{
    /// <summary>
    /// The program as Main starts it, on a copy of the shipped options file, with erased EEPROM
    /// images and the log captured. Timers are driven by calling their tick handlers.
    /// </summary>
    internal sealed class TestProgram : IDisposable
    {
        private readonly TextWriter standardError = Console.Error;
        private readonly StringWriter log = new StringWriter();

        private TestProgram(string optionsFile)
        {
            OptionsFile = optionsFile;
            Console.SetError(log);
            Window = new LORREVEX.Bramerio(optionsFile);
        }

        public string OptionsFile { get; private set; }
        public LORREVEX.Bramerio Window { get; private set; }
        public string Log { get { return log.ToString(); } }

        /// <summary>Starts on a fresh copy of the shipped options, changed by edit.</summary>
        public static TestProgram Start(Action<XElement> edit = null)
        {
            foreach (string image in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.eeprom"))
                File.Delete(image);
            string optionsFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            XElement options = XElement.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, LORREVEX.Bramerio.OptionsFileName));
            if (edit != null)
                edit(options.Element("PowerSupplyOptions"));
            options.Save(optionsFile);
            return new TestProgram(optionsFile);
        }

        /// <summary>Starts again on the same options file and EEPROM images.</summary>
        public TestProgram Restart()
        {
            Dispose();
            return new TestProgram(OptionsFile);
        }

        public T Card<T>(int index = 0) where T : Card
        {
            return Window.Cards.OfType<T>().ElementAt(index);
        }

        /// <summary>The supply after the watchdog's four start-up ticks.</summary>
        public PowerSupply StartedSupply(int index = 0)
        {
            PowerSupply powerSupply = Card<PowerSupply>(index);
            for (int tick = 0; tick < 4; tick++)
                Call(powerSupply, "WatchdogTick");
            return powerSupply;
        }

        public static void Poll(PowerSupply powerSupply)
        {
            Call(powerSupply, "GetPowerSupplyTimerTick");
        }

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
                .GetValue(owner);
        }

        /// <summary>Clicks the control in the owner's field; a handler's exception is rethrown.</summary>
        public static void Click(object owner, string controlField)
        {
            Invoke(Field<Control>(owner, controlField), typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic),
                EventArgs.Empty);
        }

        public static void Call(object owner, string handler)
        {
            Invoke(owner, owner.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic), null, EventArgs.Empty);
        }

        private static void Invoke(object owner, MethodInfo method, params object[] arguments)
        {
            try
            {
                method.Invoke(owner, arguments);
            }
            catch (TargetInvocationException exception)
            {
                throw exception.InnerException;
            }
        }

        public void Dispose()
        {
            foreach (Card card in Window.Cards)
                card.Deinitialize();
            Window.Dispose();
            Console.SetError(standardError);
        }
    }
}
