namespace LORREVEX.Options
{
    /// <summary>
    /// The program's options; the options file holds them as XML.
    /// </summary>
    public class BramerioOptionsData
    {
        public BramerioOptionsData()
        {
            PowerSupplyOptions = new PowerSupplyOptions();
        }

        public PowerSupplyOptions PowerSupplyOptions { get; set; }
    }
}
