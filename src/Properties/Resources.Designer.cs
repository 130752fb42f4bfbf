using System.Drawing;
using System.Resources;

namespace LORREVEX.Properties
{
    /// <summary>
    /// The pictures in Resources.resx.
    /// </summary>
    internal static class Resources
    {
        private static ResourceManager resourceManager;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceManager == null)
                    resourceManager = new ResourceManager("LORREVEX.Properties.Resources", typeof(Resources).Assembly);
                return resourceManager;
            }
        }

        internal static Bitmap green_off_16
        {
            get { return (Bitmap)ResourceManager.GetObject("green_off_16"); }
        }

        internal static Bitmap green_on_16
        {
            get { return (Bitmap)ResourceManager.GetObject("green_on_16"); }
        }
    }
}
