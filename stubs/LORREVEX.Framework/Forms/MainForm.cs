// Stand-in for the LORREVEX framework's main window, which can't be had: a tab per card, and
// every card's Deinitialize when the window closes.
using System.Collections.Generic;
using System.Windows.Forms;

namespace LORREVEX.Framework.Forms
{
    public class MainForm : Form
    {
        private readonly TabControl cardTabControl;
        private readonly List<Card> cards = new List<Card>();

        public MainForm()
        {
            cardTabControl = new TabControl { Dock = DockStyle.Fill };
            Controls.Add(cardTabControl);
        }

        /// <summary>The program's options, as the options dialog edits them.</summary>
        public object OptionsData { get; set; }

        public IList<Card> Cards
        {
            get { return cards.AsReadOnly(); }
        }

        /// <summary>Shows the card on a tab captioned with its TabText.</summary>
        public void AddCard(Card card)
        {
            var tabPage = new TabPage(card.TabText);
            card.TopLevel = false;
            card.FormBorderStyle = FormBorderStyle.None;
            card.Dock = DockStyle.Fill;
            tabPage.Controls.Add(card);
            cardTabControl.TabPages.Add(tabPage);
            card.Show();
            cards.Add(card);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            if (e.Cancel)
                return;
            foreach (Card card in cards)
                card.Deinitialize();
        }
    }
}
