/*
 * Reads the logo bitmap from this assembly's embedded Resources table through one shared
 * ResourceManager, looking it up by name on each property read.
 */
using System.Drawing;
using System.Resources;

namespace ImageComparer.Properties
{
    /// <summary>
    /// Typed access to Resources.resx.
    /// </summary>
    internal static class Resources
    {
        private static readonly ResourceManager resourceManager = new ResourceManager("ImageComparer.Properties.Resources", typeof(Resources).Assembly);

        internal static Bitmap logo_pscom_default1
        {
            get { return (Bitmap)resourceManager.GetObject("logo_pscom_default1"); }
        }
    }
}
