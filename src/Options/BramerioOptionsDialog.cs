/*
 * Builds an options dialog with one shared power supply page followed by a page for each power
 * supply entry in the options data. InitializeDialog reads OptionsData as BramerioOptionsData to
 * know how many per-supply pages to make.
 */
using System.Windows.Forms;

namespace LORREVEX.Options
{
	public class BramerioOptionsDialog : LORREVEX.Framework.Options.OptionsDialog
	{
		private System.ComponentModel.IContainer components;

		private PowerSupplyOptionsControlBase	powerSupplyOptionsControlBase;
		private PowerSupplyOptionsControl		[]powerSupplyOptionsControls;

		protected override void Dispose(bool	disposing)
		{
			// Owned components are released only on an explicit dispose, not from a finalizer.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// BramerioOptionsDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.ClientSize = new System.Drawing.Size(620, 325);
			this.Name = "BramerioOptionsDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.ResumeLayout(false);
		}
		public BramerioOptionsDialog
			(LORREVEX.Framework.Forms.MainForm	mainForm,
			string							defaultFileName
			) : base(mainForm, defaultFileName)
		{
			InitializeComponent();
		}
		public override void InitializeDialog()
		{
			try
			{
				// Room for a page per PowerSupplyOptions entry.
				powerSupplyOptionsControls = new PowerSupplyOptionsControl[PowerSupplyOptions.MaxCount];
				powerSupplyOptionsControlBase = new PowerSupplyOptionsControlBase();

				// The shared page is added before any per-supply page.
				AddOptionsControl(this.powerSupplyOptionsControlBase);

				// The loop follows the entry count, not MaxCount, so unused array slots stay null.
				// With three entries, the pages are named Power supply 1 to 3.
				for (int index = 0; index < ((BramerioOptionsData)OptionsData).PowerSupplyOptions.Count; index++)
				{
					powerSupplyOptionsControls[index] = new PowerSupplyOptionsControl();
					// InstanceNumber is zero-based, and the shown name adds one.
					powerSupplyOptionsControls[index].InstanceNumber = index;
					powerSupplyOptionsControls[index].InstanceName = "Power supply " + (index + 1);
					AddOptionsControl(this.powerSupplyOptionsControls[index]);
				}
			}
			catch (System.Exception exception)
			{
				// A page that can't be made is reported; the pages made before it are shown.
				MessageBox.Show(exception.Message);
			}
		}
	}
}
