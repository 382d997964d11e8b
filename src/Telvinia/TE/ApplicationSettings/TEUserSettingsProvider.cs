/*
 * Stores settings for ApplicationSettingsBase classes in one XML file under the user's roaming
 * application data folder. Each settings class and key gets its own element under a settings root,
 * holding setting elements with a name attribute and a value child. GetPropertyValues reads the
 * file and returns one value per requested property, falling back to the declared default.
 * SetPropertyValues reloads the file, amends only changed settings and writes it back, so other
 * groups and untouched settings survive; lists, dictionaries and memory streams are written by
 * hand as XML.
 */
namespace Telvinia.TE.ApplicationSettings
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Configuration;
    using System.IO;
    using System.Reflection;
    using System.Text;
    using System.Xml;

    using Telvinia.Component;
    using Telvinia.Resources;

    public class TEUserSettingsProvider : SettingsProvider
    {
        /// <summary>
        /// The name comes from the running assembly, and assignments are ignored.
        /// </summary>
        public override string ApplicationName
        {
            get { return Assembly.GetExecutingAssembly().GetName().Name; }
            set { }
        }

        public string settingsFilename { get; }

        /// <summary>
        /// The path is fixed at construction as two fixed subfolders and user.config under the
        /// roaming application data folder. The folders are only created by a save that writes
        /// something.
        /// </summary>
        public TEUserSettingsProvider() : base() =>
            settingsFilename = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "TELVINIA global GmbH", "TELVINIA Translation Editor 5", "user.config");

        public override void Initialize(string name, NameValueCollection config)
        {
            // The base Initialize rejects a null or empty name, so the class name is used instead.
            if (name.exIsNullOrEmpty())
            {
                name = nameof(TEUserSettingsProvider);
            }
            base.Initialize(name, config);
        }

        public override SettingsPropertyValueCollection GetPropertyValues(SettingsContext context, SettingsPropertyCollection properties)
        {
            //this list will hold all of the values from the file
            var svc = new SettingsPropertyValueCollection();

            //Get the group (typically the class name) it will be along the lines of "MyApp.Properties.Settings"
            string xPath = (string)context["GroupName"];

            // A non-empty settings key gives the group element a key-specific name.
            // SetPropertyValues must build the same name, or saved values are not found on load.
            if (!((string)context["SettingsKey"]).exIsNullOrEmpty())
            {
                xPath = S.exFmt("{0}.{1}", xPath, (string)context["SettingsKey"]);
            }

            // Load settingsFilename
            var xdoc = new XmlDocument();
            // A missing or unparsable file leaves an empty document, so every lookup misses and
            // each setting falls back to its default; errors other than XmlException, such as file
            // access failures, are not caught.
            if (File.Exists(settingsFilename))
            {
                try
                {
                    xdoc.Load(settingsFilename);
                }
                catch (XmlException)
                {
                    xdoc = new XmlDocument();
                }
            };

            // Temp node for value deserialization
            XmlElement tempNode = xdoc.CreateElement("temp");

            // Iterate through the settings we're being asked for
            foreach (SettingsProperty setting in properties)
            {
                var value = new SettingsPropertyValue(setting);

                // Finds the setting by property name inside this instance's group element; the
                // name sits between single quotes in the XPath.
                XmlNode node = xdoc.SelectSingleNode($"/settings/{xPath}/setting[@name='{setting.Name}']");
                if (node != null)
                {
                    if (setting.SerializeAs == SettingsSerializeAs.ProviderSpecific)
                    {
                        if (setting.PropertyType == typeof(List<string>))
                        {
                            var list = new List<string>();
                            foreach (XmlNode n in node.SelectSingleNode("value").ChildNodes)
                                if (n.Name == "item")
                                    list.Add(n.InnerText);

                            // Marking the value deserialized tells the base class to use
                            // PropertyValue as it is instead of converting SerializedValue.
                            value.Deserialized = true;
                            value.PropertyValue = list;
                        }
                        else if (setting.PropertyType == typeof(Dictionary<string, string>))
                        {
                            var dict = new Dictionary<string, string>();
                            foreach (XmlNode n in node.SelectSingleNode("value").ChildNodes)
                                if (n.Name == "item")
                                    dict.Add(n.SelectSingleNode("key").InnerText, n.SelectSingleNode("value").InnerText);

                            value.Deserialized = true;
                            value.PropertyValue = dict;
                        }
                        else if (setting.PropertyType == typeof(MemoryStream))
                        {
                            // The stream holds the value element's raw inner XML as UTF-8 bytes,
                            // the reverse of how SetPropertyValues writes it.
                            string innerTxt = node.SelectSingleNode("value").InnerXml;
                            if (innerTxt.exIsNullOrEmpty())
                            {
                                value.PropertyValue = null;
                            }
                            else
                            {
                                value.Deserialized = true;
                                value.PropertyValue = new MemoryStream(Encoding.UTF8.GetBytes(innerTxt));
                            }
                        }
                    }
                    else
                    {
                        // Get the serialized value
                        string val = "";
                        // If several value children exist the last one wins; with none, val stays
                        // empty.
                        foreach (XmlNode n in node.ChildNodes)
                            if (n.Name == "value")
                                val = n.InnerXml;

                        // If serialized as a string, we need to encode out quotes to fit in with the XML
                        if (setting.SerializeAs == SettingsSerializeAs.String)
                        {
                            // String values were escaped on save, so parsing them as XML and
                            // reading the text undoes that, e.g. a&amp;b becomes a&b; other
                            // formats pass through raw.
                            tempNode.InnerXml = val;
                            val = tempNode.InnerText;
                        }

                        value.SerializedValue = val;
                    }
                }
                else
                {
                    // No value in the file, use defaults (if we have some)
                    if (setting.DefaultValue != null)
                    {
                        value.SerializedValue = setting.DefaultValue;
                    }
                    else
                    {
                        // Properties with no default, such as the lists and Servers, come back
                        // null when the file has no entry.
                        value.PropertyValue = null;
                    }
                }

                // Add value to collection
                value.IsDirty = false;
                svc.Add(value);
            }

            return svc;
        }

        public override void SetPropertyValues(SettingsContext context, SettingsPropertyValueCollection propertyvalues)
        {
            string xPath = (string)context["GroupName"];
            if (!string.IsNullOrEmpty((string)context["SettingsKey"]))
            {
                // Gives the same group name as GetPropertyValues, e.g. group
                // Telvinia.TE.ApplicationSettings.TEUserSettings with key main gives
                // Telvinia.TE.ApplicationSettings.TEUserSettings.main.
                xPath = string.Format("{0}.{1}", xPath, (string)context["SettingsKey"]);
            }

            // Load settingsFilename
            var xdoc = new XmlDocument();
            // Set when there is no usable file, so a new document is started and an unparsable
            // file is replaced by the next save that writes something.
            bool init = false;
            if (File.Exists(settingsFilename))
            {
                try
                {
                    xdoc.Load(settingsFilename);
                }
                catch (XmlException)
                {
                    init = true;
                }
            }
            else
                init = true;

            if (init)
            {
                // If we fail to load or there is no file, initialize with a brand new document.
                xdoc = new XmlDocument();
                xdoc.AppendChild(xdoc.CreateXmlDeclaration("1.0", "UTF-8", "yes"));
            }

            // Temp node for value deserialization
            XmlElement tempNode = xdoc.CreateElement("temp");

            // Iterate through the settings
            XmlNode root = xdoc.SelectSingleNode("/settings");

            if (root == null)
                root = xdoc.AppendChild(xdoc.CreateElement("settings"));

            // Get the group node where this setting is stored
            XmlNode group = root.SelectSingleNode(xPath);
            // The group is one element named with the whole dotted group name, found as a direct
            // child of the root.
            if (group == null)
                group = root.AppendChild(xdoc.CreateElement(xPath));

            bool dirty = false;
            foreach (SettingsPropertyValue value in propertyvalues)
            {
                // Only changed values are rewritten; everything else already in the file,
                // including other groups, stays as loaded.
                if (value.IsDirty)
                {
                    XmlNode node = group.SelectSingleNode(string.Format("setting[@name='{0}']", value.Name));
                    if (node == null)
                    {
                        // Create a node for this setting
                        node = group.AppendChild(xdoc.CreateElement("setting"));

                        // Write the name and serializeAs values
                        node.Attributes.Append(xdoc.CreateAttribute("name")).Value = value.Name;
                        // serializeAs is written only when the element is created; reading ignores
                        // it and uses the property's declared SerializeAs.
                        node.Attributes.Append(xdoc.CreateAttribute("serializeAs")).Value = value.Property.SerializeAs.ToString();
                    }

                    // Write the value node
                    XmlNode serializedValueNode = node.SelectSingleNode("value");
                    if (serializedValueNode == null)
                        serializedValueNode = node.AppendChild(xdoc.CreateElement("value"));

                    // If we're provider specific or it's a string or xml, we need to serialize it as XML directly
                    if (value.Property.SerializeAs == SettingsSerializeAs.ProviderSpecific)
                    {
                        // A null provider-specific value, or one of another type, matches none of
                        // these branches and leaves the value element as it was.
                        if (value.PropertyValue is List<string> stringlist)
                        {
                            // Old items are cleared first, so the value holds exactly the current
                            // list, one item per string in order.
                            serializedValueNode.RemoveAll();

                            foreach (string s in stringlist)
                                serializedValueNode.AppendChild(xdoc.CreateElement("item")).InnerText = s;
                        }
                        else if (value.PropertyValue is Dictionary<string, string> dict)
                        {
                            serializedValueNode.RemoveAll();

                            foreach (KeyValuePair<string, string> d in dict)
                            {
                                var item = serializedValueNode.AppendChild(xdoc.CreateElement("item"));
                                item.AppendChild(xdoc.CreateElement("key")).InnerText = d.Key;
                                item.AppendChild(xdoc.CreateElement("value")).InnerText = d.Value;
                            }
                        }
                        else if (value.PropertyValue is MemoryStream ms)
                        {
                            // The bytes are decoded as UTF-8 and parsed into the value element, so
                            // content that is not a well-formed fragment makes this throw
                            // XmlException.
                            serializedValueNode.InnerXml = Encoding.UTF8.GetString(ms.ToArray());

                        }
                    }
                    else
                    {
                        // A null serialized value is written as empty text.
                        string val = (string)value.SerializedValue ?? string.Empty;

                        if (value.Property.SerializeAs == SettingsSerializeAs.String)
                        {
                            // Escapes the text to fit into the XML, e.g. a<b is stored as a&lt;b.
                            tempNode.InnerText = val;
                            val = tempNode.InnerXml;
                        }

                        serializedValueNode.InnerXml = val;
                    }

                    dirty = true;
                }
            }

            // Writes only if at least one value changed; CreateDirectory makes any missing folders
            // and does nothing when they exist.
            if (dirty)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(settingsFilename));
                xdoc.Save(settingsFilename);
            }
        }
    }
}
//eof namespace
