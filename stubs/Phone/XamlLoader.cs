// Stands in for the phone's XAML loader: builds what an embedded .xaml describes onto its component.
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Xaml;

namespace System.Windows
{
    internal static class XamlLoader
    {
        /// <summary>
        /// The root of the .xaml that the assembly embeds under the file name that the URI ends in,
        /// or null when there is none.
        /// </summary>
        internal static XElement Load(Assembly assembly, Uri uri)
        {
            using var stream = assembly.GetManifestResourceStream(Path.GetFileName(uri.OriginalString));
            return stream == null ? null : XDocument.Load(stream).Root;
        }

        /// <summary>
        /// Sets the literal attributes and events that the target has, fills the property elements
        /// that it has and nests the children; markup extensions, attached properties and what the
        /// stand-ins don't have are skipped.
        /// </summary>
        internal static void Apply(object target, XElement element, object component)
        {
            var type = target.GetType();
            foreach (var attribute in element.Attributes().Where(a => !a.IsNamespaceDeclaration && !a.Value.StartsWith("{")))
            {
                if (attribute.Name == XamlNames.X + "Name")
                    component.GetType().GetField(attribute.Value, BindingFlags.Instance | BindingFlags.NonPublic)?.SetValue(component, target);
                var name = attribute.Name.LocalName;
                if (type.GetEvent(name) is EventInfo e)
                    e.AddEventHandler(target, Delegate.CreateDelegate(e.EventHandlerType, component, attribute.Value));
                else if (type.GetProperty(name) is PropertyInfo p)
                    p.SetValue(target, p.PropertyType.IsEnum ? Enum.Parse(p.PropertyType, attribute.Value)
                        : Convert.ChangeType(attribute.Value, p.PropertyType, CultureInfo.InvariantCulture));
            }
            foreach (var child in element.Elements())
            {
                var dot = child.Name.LocalName.IndexOf('.');
                var property = type.GetProperty(dot >= 0 ? child.Name.LocalName.Substring(dot + 1) : target is Controls.Panel ? "Children" : "Content");
                if (property == null)
                    continue;
                foreach (var item in dot >= 0 ? child.Elements() : new[] { child })
                {
                    var value = Activator.CreateInstance(AppDomain.CurrentDomain.GetAssemblies()
                        .Select(a => a.GetType(XamlNames.TypeName(item.Name))).First(t => t != null));
                    Apply(value, item, component);
                    if (property.GetValue(target) is IList list)
                        list.Add(value);
                    else
                        property.SetValue(target, value);
                }
            }
        }
    }
}
