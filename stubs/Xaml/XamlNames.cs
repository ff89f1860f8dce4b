// The naming rule that the markup compiler and the phone's XAML loader share, so that the fields that
// one writes have the types that the other creates.
using System.Xml.Linq;

namespace Xaml
{
    internal static class XamlNames
    {
        internal static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";

        /// <summary>
        /// The presentation namespace is System.Windows.Controls; a clr-namespace names its own.
        /// </summary>
        internal static string TypeName(XName name)
        {
            var ns = name.NamespaceName;
            return (ns.StartsWith("clr-namespace:") ? ns.Substring(14).Split(';')[0] : "System.Windows.Controls") + "." + name.LocalName;
        }
    }
}
