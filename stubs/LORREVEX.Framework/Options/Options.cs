// Stand-in for the LORREVEX framework (LORREVEX.Framework.Options), which can't be had:
// only the option types and enumerations that the program uses.
using System;

namespace LORREVEX.Framework.Options
{
    /// <summary>Naming parameters of a card; derived option classes are written to XML.</summary>
    public class CardParameter
    {
        public CardParameter()
        {
            CardName = string.Empty;
            DefaultName = string.Empty;
        }

        public string CardName { get; set; }
        public string DefaultName { get; set; }
    }

    /// <summary>A measuring or output range: its name, end value and unit.</summary>
    public class Range
    {
        public string Name { get; set; }
        public double Maximum { get; set; }
        public string Unit { get; set; }
    }

    /// <summary>A name and value pair for reports.</summary>
    public class NameValueParameter
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }

    [Flags]
    public enum TestMode
    {
        Offline = 1,
        Debug = 2,
        DebugSystemState = 4,
        Production = 8,
        All = Offline | Debug | DebugSystemState | Production,
    }

    [Flags]
    public enum UserLevel
    {
        Operator = 1,
        User = 2,
        ServiceTechnican = 4,
        Service = 8,
        ServiceAdmin = 16,
        Development = 32,
        DevelopmentAdmin = 64,
    }

    public enum LogLevel
    {
        Exception,
        Error,
        CheckCondition,
        Info,
        Debug,
        Trace,
    }
}
