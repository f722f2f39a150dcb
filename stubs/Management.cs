// Stand-in for System.Management, the way into WMI, Windows' management service (Mono's System.Management throws
// NotImplementedException): it answers from a CIM repository kept in an XML file, the one that the environment variable
// JALREREL_WMI_REPOSITORY names, else sample-machine.xml in the program's folder, which describes one sample machine.
// Only the members that the plug-in calls.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace System.Management
{
    public enum CimType { String, Boolean, DateTime, Reference, Object, UInt8, SInt16, UInt16, SInt32, UInt32, SInt64, UInt64, Real32, Real64 }

    public class ManagementException : Exception
    {
        public ManagementException(string message) : base(message)
        {
        }
    }

    public class QualifierData
    {
        public string Name { get; internal set; }
        public object Value { get; internal set; }
    }

    public class QualifierDataCollection : List<QualifierData>
    {
        public QualifierData this[string name]
        {
            // A name that no qualifier has gives null in this stub, unlike System.Management,
            // which throws a ManagementException.
            get { return Find(q => q.Name == name); }
        }
    }

    public class PropertyData
    {
        public string Name { get; internal set; }
        public CimType Type { get; internal set; }
        public bool IsArray { get; internal set; }
        public QualifierDataCollection Qualifiers { get; internal set; }
        public object Value { get; internal set; }
    }

    public class PropertyDataCollection : List<PropertyData>
    {
        public PropertyData this[string name]
        {
            // A name that no property has gives null in this stub, unlike System.Management, which
            // throws a ManagementException.
            get { return Find(p => p.Name == name); }
        }
    }

    public class ManagementNamedValueCollection : Dictionary<string, object>
    {
    }

    // The repository has no amended qualifiers and answers at once: the options are taken and need nothing more.
    public class ObjectGetOptions
    {
        public ObjectGetOptions(ManagementNamedValueCollection context, TimeSpan timeout, bool useAmendedQualifiers)
        {
        }
    }

    public class EnumerationOptions
    {
        public bool UseAmendedQualifiers { get; set; }
        public bool ReturnImmediately { get; set; }
    }

    public class ManagementObjectCollection : IEnumerable
    {
        private readonly List<ManagementObject> _objects;

        internal ManagementObjectCollection(IEnumerable<ManagementObject> objects)
        {
            _objects = objects.ToList();
        }

        public IEnumerator GetEnumerator()
        {
            return _objects.GetEnumerator();
        }
    }

    // A class of the repository; WMI binds it when it is first used, so a class that the repository lacks throws then.
    public class ManagementClass : IDisposable
    {
        private readonly string _className;

        public ManagementClass(string path)
        {
            _className = path;
        }

        public ManagementClass(string path, ObjectGetOptions options) : this(path)
        {
        }

        public QualifierDataCollection Qualifiers
        {
            get { return CimRepository.GetClass(_className).Qualifiers; }
        }

        public PropertyDataCollection Properties
        {
            get { return CimRepository.GetClass(_className).Properties; }
        }

        public ManagementObjectCollection GetInstances(EnumerationOptions options)
        {
            CimClass cls = CimRepository.GetClass(_className);
            return new ManagementObjectCollection(cls.Instances.Select(i => new ManagementObject(cls, i, null)));
        }

        public void Dispose()
        {
        }
    }

    public class ManagementObject : IDisposable
    {
        internal ManagementObject(CimClass cls, Dictionary<string, object> values, ICollection<string> selected)
        {
            ClassPath = cls.Name;
            Properties = new PropertyDataCollection();
            foreach (PropertyData def in cls.Properties.Where(p => selected == null || selected.Contains(p.Name)))
            {
                values.TryGetValue(def.Name, out object value);
                Properties.Add(new PropertyData { Name = def.Name, Type = def.Type, IsArray = def.IsArray, Qualifiers = def.Qualifiers, Value = value });
            }
        }

        // The instance that an object path Class.Key="value" names.
        public ManagementObject(string path) : this(CimRepository.Find(path))
        {
        }

        private ManagementObject(Tuple<CimClass, Dictionary<string, object>> instance) : this(instance.Item1, instance.Item2, null)
        {
        }

        public string ClassPath { get; private set; }

        public PropertyDataCollection Properties { get; private set; }

        public object this[string propertyName]
        {
            get
            {
                PropertyData pd = Properties[propertyName];
                if (pd == null)
                    throw new ManagementException("Not found: " + propertyName);
                return pd.Value;
            }
        }

        public void Dispose()
        {
        }
    }

    public class ManagementObjectSearcher
    {
        private readonly string _query;

        public ManagementObjectSearcher(string queryString)
        {
            _query = queryString;
        }

        // SELECT <properties> FROM <class>: each instance of the class with the properties named.
        public ManagementObjectCollection Get()
        {
            // Only a bare property list and class match this pattern. A WHERE clause fails it and
            // throws. SELECT * selects a property named "*", so the objects come back without
            // properties. In WMI, WHERE filters the instances and * returns every property.
            Match m = Regex.Match(_query, @"^\s*SELECT\s+(.+?)\s+FROM\s+(\w+)\s*$", RegexOptions.IgnoreCase);
            if (!m.Success)
                throw new ManagementException("Invalid query: " + _query);
            CimClass cls = CimRepository.GetClass(m.Groups[2].Value);
            string[] selected = m.Groups[1].Value.Split(',').Select(p => p.Trim()).ToArray();
            return new ManagementObjectCollection(cls.Instances.Select(i => new ManagementObject(cls, i, selected)));
        }
    }

    internal class CimClass
    {
        public string Name;
        public QualifierDataCollection Qualifiers;
        public PropertyDataCollection Properties = new PropertyDataCollection();
        public List<Dictionary<string, object>> Instances = new List<Dictionary<string, object>>();
    }

    // The repository, read once and then only read, by as many threads as ask at once. The file holds
    // <class name> elements with <qualifier name> (a value, or <v> elements for an array),
    // <property name type array> with their qualifiers, and <instance> with <value name> (a value, or <v> elements).
    internal static class CimRepository
    {
        private static readonly Lazy<Dictionary<string, CimClass>> Classes = new Lazy<Dictionary<string, CimClass>>(() =>
            XDocument.Load(Environment.GetEnvironmentVariable("JALREREL_WMI_REPOSITORY")
                ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sample-machine.xml"))
            .Root.Elements("class").Select(ReadClass).ToDictionary(c => c.Name));

        public static CimClass GetClass(string name)
        {
            if (!Classes.Value.TryGetValue(name, out CimClass cls))
                throw new ManagementException("Invalid class: " + name);
            return cls;
        }

        // An object path Class.Key="value" (backslashes and quotes escaped with a backslash) or Class.Key=number.
        public static Tuple<CimClass, Dictionary<string, object>> Find(string path)
        {
            Match m = Regex.Match(path, "^(\\w+)\\.(\\w+)=(\"?)(.*)\\3$");
            if (!m.Success)
                throw new ManagementException("Invalid object path: " + path);
            CimClass cls = GetClass(m.Groups[1].Value);
            string key = m.Groups[2].Value, value = Regex.Replace(m.Groups[4].Value, @"\\(.)", "$1");
            // Key values are compared here as exact, case-sensitive strings, while WMI matches
            // string keys of an object path without regard to case.
            Dictionary<string, object> instance = cls.Instances.FirstOrDefault(i => i.ContainsKey(key) && i[key].ToString() == value);
            if (instance == null)
                throw new ManagementException("Not found: " + path);
            return Tuple.Create(cls, instance);
        }

        private static CimClass ReadClass(XElement c)
        {
            CimClass cls = new CimClass { Name = (string)c.Attribute("name"), Qualifiers = ReadQualifiers(c) };
            foreach (XElement p in c.Elements("property"))
            {
                cls.Properties.Add(new PropertyData
                {
                    Name = (string)p.Attribute("name"),
                    Type = (CimType)Enum.Parse(typeof(CimType), (string)p.Attribute("type")),
                    IsArray = (bool?)p.Attribute("array") ?? false,
                    Qualifiers = ReadQualifiers(p)
                });
            }
            foreach (XElement i in c.Elements("instance"))
            {
                Dictionary<string, object> values = new Dictionary<string, object>();
                foreach (XElement v in i.Elements("value"))
                {
                    PropertyData def = cls.Properties[(string)v.Attribute("name")];
                    Type type = ClrType(def.Type);
                    if (!def.IsArray)
                    {
                        values[def.Name] = Convert.ChangeType(v.Value, type, CultureInfo.InvariantCulture);
                        continue;
                    }
                    string[] items = v.Elements("v").Select(x => x.Value).ToArray();
                    Array array = Array.CreateInstance(type, items.Length);
                    for (int k = 0; k < items.Length; k++)
                        array.SetValue(Convert.ChangeType(items[k], type, CultureInfo.InvariantCulture), k);
                    values[def.Name] = array;
                }
                cls.Instances.Add(values);
            }
            return cls;
        }

        private static QualifierDataCollection ReadQualifiers(XElement owner)
        {
            QualifierDataCollection qualifiers = new QualifierDataCollection();
            foreach (XElement q in owner.Elements("qualifier"))
            {
                object value = q.Elements("v").Any() ? (object)q.Elements("v").Select(v => v.Value).ToArray() : q.Value;
                qualifiers.Add(new QualifierData { Name = (string)q.Attribute("name"), Value = value });
            }
            return qualifiers;
        }

        // A CIM datetime (yyyyMMddHHmmss.ffffff+UUU) and a reference (an object path) are strings.
        private static Type ClrType(CimType type)
        {
            switch (type)
            {
                case CimType.Boolean: return typeof(bool);
                case CimType.UInt8: return typeof(byte);
                case CimType.SInt16: return typeof(short);
                case CimType.UInt16: return typeof(ushort);
                case CimType.SInt32: return typeof(int);
                case CimType.UInt32: return typeof(uint);
                case CimType.SInt64: return typeof(long);
                case CimType.UInt64: return typeof(ulong);
                case CimType.Real32: return typeof(float);
                case CimType.Real64: return typeof(double);
                default: return typeof(string);
            }
        }
    }
}
