// Stand-in for the LORREVEX framework's options dialog, which can't be had: a list of the pages
// that InitializeDialog adds, the chosen page beside it, and OK, which has every page write its
// fields into the main window's options and writes those to the options file as XML.
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using LORREVEX.Framework.Forms;

namespace LORREVEX.Framework.Options
{
    /// <summary>A page of the options dialog.</summary>
    public class OptionsControl : UserControl
    {
        /// <summary>Shows the values of optionsData in the page's fields.</summary>
        public virtual void ReadOptions(object optionsData)
        {
        }

        /// <summary>Writes the page's fields into optionsData.</summary>
        public virtual void WriteOptions(object optionsData)
        {
        }
    }

    public class OptionsDialog : Form
    {
        private readonly string fileName;
        private readonly List<OptionsControl> optionsControls = new List<OptionsControl>();
        private readonly ListBox pageListBox = new ListBox { Dock = DockStyle.Left, Width = 150 };
        private readonly Panel pagePanel = new Panel { Dock = DockStyle.Fill, AutoScroll = true };

        public OptionsDialog(MainForm mainForm, string defaultFileName)
        {
            OptionsData = mainForm.OptionsData;
            fileName = defaultFileName;
            Text = "Options";
            var buttonPanel = new FlowLayoutPanel
            {
                Dock = DockStyle.Bottom,
                FlowDirection = FlowDirection.RightToLeft,
                Height = 35,
            };
            var cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var okButton = new Button { Text = "OK" };
            okButton.Click += OkButtonClick;
            buttonPanel.Controls.Add(cancelButton);
            buttonPanel.Controls.Add(okButton);
            AcceptButton = okButton;
            CancelButton = cancelButton;
            pageListBox.SelectedIndexChanged += (sender, e) => ShowPage(pageListBox.SelectedIndex);
            Controls.Add(pagePanel);
            Controls.Add(pageListBox);
            Controls.Add(buttonPanel);
        }

        public object OptionsData { get; private set; }

        /// <summary>Adds the pages; called when the dialog loads.</summary>
        public virtual void InitializeDialog()
        {
        }

        public void AddOptionsControl(OptionsControl optionsControl)
        {
            optionsControls.Add(optionsControl);
        }

        protected override void OnLoad(EventArgs e)
        {
            InitializeDialog();
            foreach (OptionsControl optionsControl in optionsControls)
            {
                optionsControl.ReadOptions(OptionsData);
                pageListBox.Items.Add(optionsControl.Text);
            }
            if (optionsControls.Count > 0)
                pageListBox.SelectedIndex = 0;
            base.OnLoad(e);
        }

        private void ShowPage(int index)
        {
            pagePanel.Controls.Clear();
            if (index >= 0)
                pagePanel.Controls.Add(optionsControls[index]);
        }

        private void OkButtonClick(object sender, EventArgs e)
        {
            foreach (OptionsControl optionsControl in optionsControls)
                optionsControl.WriteOptions(OptionsData);
            using (var stream = File.Create(fileName))
                new XmlSerializer(OptionsData.GetType()).Serialize(stream, OptionsData);
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
