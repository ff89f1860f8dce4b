// Stands in for the phone SDK's markup compiler: writes, from each .xaml, the partial class with its
// x:Name fields and the InitializeComponent that loads the .xaml.
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Microsoft.CodeAnalysis;

namespace Xaml
{
    [Generator]
    public class XamlGenerator : IIncrementalGenerator
    {
        public void Initialize(IncrementalGeneratorInitializationContext context)
        {
            var files = context.AdditionalTextsProvider.Where(file => file.Path.EndsWith(".xaml"))
                .Combine(context.CompilationProvider.Select((compilation, _) => compilation.AssemblyName));
            context.RegisterSourceOutput(files, (output, file) =>
            {
                var root = XDocument.Parse(file.Left.GetText().ToString()).Root;
                var cls = root.Attribute(XamlNames.X + "Class").Value;
                var dot = cls.LastIndexOf('.');
                var name = Path.GetFileName(file.Left.Path);
                var code = new StringBuilder($"#pragma warning disable CS0649\nnamespace {cls.Substring(0, dot)}\n{{\n    partial class {cls.Substring(dot + 1)}\n    {{\n");
                foreach (var element in root.Descendants().Where(e => e.Attribute(XamlNames.X + "Name") != null))
                    code.Append($"        internal global::{XamlNames.TypeName(element.Name)} {element.Attribute(XamlNames.X + "Name").Value};\n");
                // Unlike the SDK's, this InitializeComponent has no loaded flag, so a second call
                // loads the .xaml again.
                code.Append("        public void InitializeComponent()\n        {\n");
                code.Append($"            global::System.Windows.Application.LoadComponent(this, new global::System.Uri(\"/{file.Right};component/{name}\", global::System.UriKind.Relative));\n");
                output.AddSource(name + ".g.cs", code.Append("        }\n    }\n}\n").ToString());
            });
        }
    }
}
