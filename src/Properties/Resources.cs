using System.Drawing;

namespace BraviTix.Properties
{
    /// <summary>
    /// The dialogs' icon. The art is missing, so logo.ico beside this file is a blank placeholder.
    /// </summary>
    internal class Resources
    {
        internal static Icon logo
        {
            get { return new Icon(typeof(Resources).Assembly.GetManifestResourceStream("BraviTix.Properties.logo.ico")); }
        }
    }
}
