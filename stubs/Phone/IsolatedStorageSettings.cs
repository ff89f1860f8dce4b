// Stands in for the phone's IsolatedStorageSettings: the application's settings, kept in a file in
// the folder that ISOLATED_STORAGE names (else one under local application data), a line a key.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;

namespace System.IO.IsolatedStorage
{
    public class IsolatedStorageSettings
    {
        private static IsolatedStorageSettings applicationSettings;

        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        private readonly string file;

        private IsolatedStorageSettings()
        {
            var folder = Environment.GetEnvironmentVariable("ISOLATED_STORAGE") ?? Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "IsolatedStorage",
                Application.Current.GetType().Assembly.GetName().Name);
            file = Path.Combine(folder, "ApplicationSettings");
            if (File.Exists(file))
            {
                foreach (var fields in File.ReadAllLines(file).Select(line => line.Split('\t')))
                    values[fields[0]] = Convert.ChangeType(fields[2], Type.GetType(fields[1]), CultureInfo.InvariantCulture);
            }
        }

        public static IsolatedStorageSettings ApplicationSettings => applicationSettings ??= new IsolatedStorageSettings();

        public ICollection<string> Keys => values.Keys;

        /// <summary>
        /// Each value is written as its type and its text; a DateTime in round-trip form.
        /// </summary>
        public object this[string key]
        {
            get => values[key];
            set
            {
                values[key] = value;
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                File.WriteAllLines(file, values.Select(pair => pair.Key + "\t" + pair.Value.GetType() + "\t" +
                    (pair.Value is DateTime d ? d.ToString("o") : Convert.ToString(pair.Value, CultureInfo.InvariantCulture))));
            }
        }
    }
}
