// Stand-in for Windows Phone's System.IO.IsolatedStorage.IsolatedStorageSettings: the app's settings,
// loaded from a file in the app's own storage folder when first read and written there by Save().
// Values go through DataContractSerializer; the file's first line names their types.
using System.Runtime.Serialization;
using System.Xml;

namespace System.IO.IsolatedStorage
{
    public sealed class IsolatedStorageSettings
    {
        internal static string folder = "IsolatedStore";    // the app's storage, which the phone sets
        static IsolatedStorageSettings applicationSettings;
        readonly Dictionary<string, object> values;

        IsolatedStorageSettings(Dictionary<string, object> values)
        {
            this.values = values;
        }

        // The same instance comes back from every read while the app runs.
        public static IsolatedStorageSettings ApplicationSettings
        {
            get { return applicationSettings ??= new IsolatedStorageSettings(load()); }
        }

        static string file => Path.Combine(folder, "__ApplicationSettings");

        // Starts the settings anew from the given folder, as when the app starts.
        internal static void open(string storageFolder)
        {
            folder = storageFolder;
            applicationSettings = null;
        }

        static Dictionary<string, object> load()
        {
            if (!File.Exists(file))
                return new Dictionary<string, object>();
            using var reader = new StreamReader(file);
            var types = reader.ReadLine().Split('|', StringSplitOptions.RemoveEmptyEntries).Select(name => Type.GetType(name, true));
            var serializer = new DataContractSerializer(typeof(Dictionary<string, object>), types);
            return (Dictionary<string, object>)serializer.ReadObject(XmlReader.Create(reader));
        }

        public bool TryGetValue<T>(string key, out T value)
        {
            bool found = values.TryGetValue(key, out object stored);
            value = found ? (T)stored : default;
            return found;
        }

        public void Add(string key, object value)
        {
            values.Add(key, value);
        }

        public bool Remove(string key)
        {
            return values.Remove(key);
        }

        public void Save()
        {
            var types = values.Values.Where(v => v != null).Select(v => v.GetType()).Distinct().ToList();
            Directory.CreateDirectory(folder);
            using var writer = new StreamWriter(file);
            writer.WriteLine(string.Join("|", types.Select(t => t.AssemblyQualifiedName)));
            using var xml = XmlWriter.Create(writer);
            new DataContractSerializer(typeof(Dictionary<string, object>), types).WriteObject(xml, values);
        }
    }
}
