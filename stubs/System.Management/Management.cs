// Stand-in for the framework's System.Management (WMI) where the OS is not Windows: only the
// members that the programs' GetModelName methods call. Win32_ComputerSystem gives one object
// whose local property Model is the DMI product name.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace System.Management
{
    public class ManagementObjectSearcher : IDisposable
    {
        private readonly string className;

        /// <summary>
        /// Takes the class name from a query of the form "SELECT ... FROM class".
        /// </summary>
        public ManagementObjectSearcher(string queryString)
        {
            string[] words = queryString.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            int from = Array.FindIndex(words, word => string.Equals(word, "FROM", StringComparison.OrdinalIgnoreCase));
            className = (from >= 0 && from + 1 < words.Length) ? words[from + 1] : string.Empty;
        }

        public ManagementObjectCollection Get()
        {
            List<ManagementObject> objects = new List<ManagementObject>();
            if (string.Equals(className, "Win32_ComputerSystem", StringComparison.OrdinalIgnoreCase))
            {
                ManagementObject computerSystem = new ManagementObject();
                string model = GetProductName();
                if (model != null)
                {
                    computerSystem.Properties.Add(new PropertyData("Model", model));
                }
                objects.Add(computerSystem);
            }
            return new ManagementObjectCollection(objects);
        }

        /// <summary>
        /// The first line of product_name in /sys/class/dmi/id, or in the folder that DMI_ID_DIR
        /// names; null when there is none.
        /// </summary>
        private static string GetProductName()
        {
            string folder = Environment.GetEnvironmentVariable("DMI_ID_DIR");
            string file = Path.Combine(string.IsNullOrEmpty(folder) ? "/sys/class/dmi/id" : folder, "product_name");
            if (!File.Exists(file))
            {
                return null;
            }
            string line = File.ReadLines(file).FirstOrDefault();
            return string.IsNullOrWhiteSpace(line) ? null : line.Trim();
        }

        public void Dispose()
        {
        }
    }

    public class ManagementObjectCollection : IEnumerable<ManagementObject>, IDisposable
    {
        private readonly List<ManagementObject> objects;

        internal ManagementObjectCollection(List<ManagementObject> objects)
        {
            this.objects = objects;
        }

        public IEnumerator<ManagementObject> GetEnumerator()
        {
            return objects.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public void Dispose()
        {
        }
    }

    public class ManagementObject
    {
        public PropertyDataCollection Properties { get; } = new PropertyDataCollection();

        public object this[string propertyName]
        {
            get { return Properties.First(data => data.Name == propertyName).Value; }
        }
    }

    public class PropertyDataCollection : IEnumerable<PropertyData>
    {
        private readonly List<PropertyData> properties = new List<PropertyData>();

        internal void Add(PropertyData property)
        {
            properties.Add(property);
        }

        public IEnumerator<PropertyData> GetEnumerator()
        {
            return properties.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class PropertyData
    {
        internal PropertyData(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; }

        internal object Value { get; }

        /// <summary>
        /// Every property here is defined on its class itself.
        /// </summary>
        public bool IsLocal
        {
            get { return true; }
        }
    }
}
