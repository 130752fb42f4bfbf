// Stand-in for the LORREVEX framework's card, which can't be had: a form that the main window
// hosts, with the remote-call methods that find nothing unless a card overrides them.
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using LORREVEX.Framework.Options;

namespace LORREVEX.Framework.Forms
{
    /// <summary>Handed on to the cards; the stand-in traces nothing.</summary>
    public class Trace
    {
    }

    public class Card : Form
    {
        public Card()
        {
        }

        public Card(global::LORREVEX.Framework.Logger.Logger logger, Trace trace, string persistString, string title,
            int instance, CardParameter cardParameter)
        {
            Logger = logger;
            Title = title;
            Text = title;
            TabText = title;
        }

        /// <summary>The tab shows the card name of the parameters, or the title without one.</summary>
        public Card(global::LORREVEX.Framework.Logger.Logger logger, Trace trace, string title, CardParameter cardParameter)
            : this(logger, trace, title, title, 0, cardParameter)
        {
            if (!string.IsNullOrEmpty(cardParameter.CardName))
            {
                Text = cardParameter.CardName;
                TabText = cardParameter.CardName;
            }
        }

        public global::LORREVEX.Framework.Logger.Logger Logger { get; private set; }

        public string Title { get; private set; }

        public string TabText { get; set; }

        public virtual int SetValue(string name, string value, bool query, bool store)
        {
            return 0;
        }

        public virtual int GetValue(string name, out double value, bool query, bool stored)
        {
            value = 0;
            return 0;
        }

        public virtual int GetValue(string name, out string value, bool query, bool stored)
        {
            value = string.Empty;
            return 0;
        }

        public virtual int SetEvent(string name, bool query, bool store)
        {
            return 0;
        }

        public virtual int GetStream(string name, out double[] value, bool query, bool stored)
        {
            value = new double[0];
            return 0;
        }

        public virtual DataSet GetReportData()
        {
            return new DataSet();
        }

        public virtual List<NameValueParameter> GetReportParameter()
        {
            return new List<NameValueParameter>();
        }

        /// <summary>Called by the main window when it closes.</summary>
        public virtual void Deinitialize()
        {
        }
    }
}
