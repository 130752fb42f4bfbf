using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using LORREVEX.Forms;
using LORREVEX.Framework.Forms;
using LORREVEX.Framework.Logger;
using LORREVEX.Framework.Options;
using LORREVEX.Options;

namespace LORREVEX
{
    /// <summary>
    /// Main window. Per power supply it shows the settings card, its two analog meters, its data
    /// logging card and a calibration card; one debug card for the port.
    /// </summary>
    public class Bramerio : MainForm
    {
        /// <summary>
        /// The options file beside the program.
        /// </summary>
        public const string OptionsFileName = "BramerioOptions.xml";

        private readonly string optionsFile;
        private readonly Logger logger = new Logger();

        public Bramerio(string optionsFile)
        {
            this.optionsFile = optionsFile;
            BramerioOptionsData bramerioOptionsData;
            using (var stream = File.OpenRead(optionsFile))
                bramerioOptionsData = (BramerioOptionsData)new XmlSerializer(typeof(BramerioOptionsData)).Deserialize(stream);
            OptionsData = bramerioOptionsData;
            InitializeComponent();

            var trace = new Trace();
            PowerSupplyOptions powerSupplyOptions = bramerioOptionsData.PowerSupplyOptions;
            for (int index = 0; index < powerSupplyOptions.Count; index++)
            {
                PowerSupply powerSupply;
                try
                {
                    powerSupply = new PowerSupply(logger, trace, index, powerSupplyOptions.PowerSupplyDeviceOptions[index],
                        bramerioOptionsData);
                }
                catch (Exception exception)
                {
                    // A supply whose options don't parse is left out; the others start.
                    logger.Log(GetType().ToString(), LogLevel.Error, exception);
                    continue;
                }
                AddCard(powerSupply);
                AddCard(powerSupply.CurrentVoltageAnalogMeter);
                AddCard(powerSupply.CurrentCurrentAnalogMeter);
                AddCard(powerSupply.DataLogging);
                string calibrationName = powerSupplyOptions.PowerSupplyDeviceOptions[index].CardName + " Kalibration";
                AddCard(new Calibration(logger, trace,
                    new CardParameter { CardName = calibrationName, DefaultName = calibrationName }, powerSupply));
            }
            AddCard(new Debug(logger, trace, powerSupplyOptions));
        }

        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // An error that a card's handler lets through, such as an unparsable calibration
            // reading, is shown, and the program goes on.
            Application.ThreadException += (sender, e) => MessageBox.Show(e.Exception.Message);
            Application.Run(new Bramerio(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, OptionsFileName)));
        }

        /// <summary>
        /// The cards are deinitialized first, then the options, with the last setpoints, are saved.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            if (e.Cancel)
                return;
            using (var stream = File.Create(optionsFile))
                new XmlSerializer(typeof(BramerioOptionsData)).Serialize(stream, OptionsData);
        }

        private void OptionsMenuItemClick(object sender, EventArgs e)
        {
            using (var optionsDialog = new BramerioOptionsDialog(this, optionsFile))
                optionsDialog.ShowDialog(this);
        }

        private void InitializeComponent()
        {
            var menuStrip = new MenuStrip();
            var optionsMenuItem = new ToolStripMenuItem("Options");
            optionsMenuItem.Click += OptionsMenuItemClick;
            menuStrip.Items.Add(optionsMenuItem);
            Controls.Add(menuStrip);
            MainMenuStrip = menuStrip;
            ClientSize = new Size(660, 640);
            Text = "Bramerio";
        }
    }
}
