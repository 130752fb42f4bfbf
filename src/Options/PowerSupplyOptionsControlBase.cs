/*
 * Edits the options that all supplies share: how many supplies are used, the port ident and the
 * language. ReadOptions and WriteOptions copy these between the controls and
 * BramerioOptionsData.PowerSupplyOptions. The count box is capped at PowerSupplyOptions.MaxCount.
 */
using LORREVEX.Framework.Options;

namespace LORREVEX.Options
{
    /// <summary>
    /// General options page: how many supplies are used, the ident of the port the debug card
    /// opens, and the language of the power-supply cards.
    /// </summary>
    public class PowerSupplyOptionsControlBase : OptionsControl
    {
        private System.Windows.Forms.Label countLabel;
        private System.Windows.Forms.NumericUpDown countNumericUpDown;
        private System.Windows.Forms.Label identLabel;
        private System.Windows.Forms.TextBox identTextBox;
        private System.Windows.Forms.Label languageLabel;
        private System.Windows.Forms.ComboBox languageComboBox;

        public PowerSupplyOptionsControlBase()
        {
            InitializeComponent();
        }

        public override void ReadOptions(object optionsData)
        {
            PowerSupplyOptions powerSupplyOptions = ((BramerioOptionsData)optionsData).PowerSupplyOptions;
            // A stored count above MaxCount or below zero is outside the box's range and makes
            // this assignment throw.
            countNumericUpDown.Value = powerSupplyOptions.Count;
            identTextBox.Text = powerSupplyOptions.Ident;
            // A stored language other than "deutsch" or "english" matches no item, so the box
            // shows no selection.
            languageComboBox.SelectedItem = powerSupplyOptions.LanguageSettings;
        }

        public override void WriteOptions(object optionsData)
        {
            PowerSupplyOptions powerSupplyOptions = ((BramerioOptionsData)optionsData).PowerSupplyOptions;
            powerSupplyOptions.Count = (int)countNumericUpDown.Value;
            powerSupplyOptions.Ident = identTextBox.Text;
            // When nothing is selected, the stored language is kept instead of being overwritten
            // with null.
            if (languageComboBox.SelectedItem != null)
                powerSupplyOptions.LanguageSettings = (string)languageComboBox.SelectedItem;
        }

        private void InitializeComponent()
        {
            this.countLabel = new System.Windows.Forms.Label();
            this.countNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.identLabel = new System.Windows.Forms.Label();
            this.identTextBox = new System.Windows.Forms.TextBox();
            this.languageLabel = new System.Windows.Forms.Label();
            this.languageComboBox = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // countLabel
            // 
            this.countLabel.AutoSize = true;
            this.countLabel.Location = new System.Drawing.Point(12, 15);
            this.countLabel.Name = "countLabel";
            this.countLabel.TabIndex = 0;
            this.countLabel.Text = "Number of power supplies";
            // 
            // countNumericUpDown
            // 
            this.countNumericUpDown.Location = new System.Drawing.Point(150, 12);
            this.countNumericUpDown.Name = "countNumericUpDown";
            this.countNumericUpDown.Size = new System.Drawing.Size(150, 20);
            this.countNumericUpDown.TabIndex = 1;
            this.countNumericUpDown.Maximum = PowerSupplyOptions.MaxCount;
            // 
            // identLabel
            // 
            this.identLabel.AutoSize = true;
            this.identLabel.Location = new System.Drawing.Point(12, 42);
            this.identLabel.Name = "identLabel";
            this.identLabel.TabIndex = 2;
            this.identLabel.Text = "Ident";
            // 
            // identTextBox
            // 
            this.identTextBox.Location = new System.Drawing.Point(150, 39);
            this.identTextBox.Name = "identTextBox";
            this.identTextBox.Size = new System.Drawing.Size(150, 20);
            this.identTextBox.TabIndex = 3;
            // 
            // languageLabel
            // 
            this.languageLabel.AutoSize = true;
            this.languageLabel.Location = new System.Drawing.Point(12, 69);
            this.languageLabel.Name = "languageLabel";
            this.languageLabel.TabIndex = 4;
            this.languageLabel.Text = "Language";
            // 
            // languageComboBox
            // 
            this.languageComboBox.Location = new System.Drawing.Point(150, 66);
            this.languageComboBox.Name = "languageComboBox";
            this.languageComboBox.Size = new System.Drawing.Size(150, 20);
            this.languageComboBox.TabIndex = 5;
            this.languageComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.languageComboBox.Items.AddRange(new object[] { "deutsch", "english" });
            // 
            // PowerSupplyOptionsControlBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.countLabel);
            this.Controls.Add(this.countNumericUpDown);
            this.Controls.Add(this.identLabel);
            this.Controls.Add(this.identTextBox);
            this.Controls.Add(this.languageLabel);
            this.Controls.Add(this.languageComboBox);
            this.Name = "PowerSupplyOptionsControlBase";
            this.Size = new System.Drawing.Size(320, 105);
            this.Text = "General";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
