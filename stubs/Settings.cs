// Stands in for the host media center's library: its profile file, in the form
// <profile><section name="..."><entry name="...">value</entry></section></profile>.
// The file is loaded when it exists and written back on Dispose once a value was set.
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace MediaPortal.Profile
{
    public class Settings : IDisposable
    {
        readonly string fileName;
        readonly XElement profile;
        bool changed;

        public Settings(string fileName)
        {
            this.fileName = fileName;
            profile = File.Exists(fileName) ? XElement.Load(fileName) : new XElement("profile");
        }

        public string GetValue(string section, string entry)
        {
            XElement found = findEntry(section, entry, false);
            return found == null ? "" : found.Value;
        }

        public int GetValueAsInt(string section, string entry, int defaultValue)
        {
            int value;
            return int.TryParse(GetValue(section, entry), out value) ? value : defaultValue;
        }

        public bool GetValueAsBool(string section, string entry, bool defaultValue)
        {
            string value = GetValue(section, entry);
            return value == "yes" || (value != "no" && defaultValue);
        }

        public void SetValue(string section, string entry, string value)
        {
            findEntry(section, entry, true).Value = value;
            changed = true;
        }

        public void SetValueAsBool(string section, string entry, bool value)
        {
            SetValue(section, entry, value ? "yes" : "no");
        }

        public void Dispose()
        {
            if (changed)
            {
                profile.Save(fileName);
            }
        }

        private XElement findEntry(string section, string entry, bool create)
        {
            XElement sectionElement = findNamed(profile, "section", section, create);
            return sectionElement == null ? null : findNamed(sectionElement, "entry", entry, create);
        }

        private static XElement findNamed(XElement parent, string tag, string name, bool create)
        {
            XElement found = parent.Elements(tag).FirstOrDefault(e => (string)e.Attribute("name") == name);
            if (found == null && create)
            {
                found = new XElement(tag, new XAttribute("name", name));
                parent.Add(found);
            }
            return found;
        }
    }
}
