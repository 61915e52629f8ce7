// Stand-in for WMI, which Mono does not implement: answers "select P from Class where Key='Name'"
// from files, $WMI_ROOT/Class/Name/P holding the value of P.
using System.IO;
using System.Text.RegularExpressions;

namespace System.Management
{
    public class ManagementObjectSearcher
    {
        readonly string[] query;

        public ManagementObjectSearcher(string queryString)
        {
            query = Regex.Split(queryString, " from | where \\w+='|'");
        }

        public ManagementObjectCollection Get()
        {
            return new ManagementObjectCollection(Path.Combine(Environment.GetEnvironmentVariable("WMI_ROOT"), query[1], query[2]));
        }
    }

    public class ManagementObjectCollection
    {
        readonly string instance;

        internal ManagementObjectCollection(string instance) { this.instance = instance; }

        public void CopyTo(ManagementBaseObject[] objectCollection, int index)
        {
            if (Directory.Exists(instance))
                objectCollection[index] = new ManagementBaseObject(instance);
        }
    }

    public class ManagementBaseObject
    {
        readonly string instance;

        internal ManagementBaseObject(string instance) { this.instance = instance; }

        /// <summary>
        /// Every value comes back as a trimmed string read from a file, unlike WMI, which returns
        /// each property in its own type, such as UInt32.
        /// </summary>
        public object this[string propertyName] => File.ReadAllText(Path.Combine(instance, propertyName)).Trim();
    }
}
