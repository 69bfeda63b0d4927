/*
 * Holds named string settings in memory and moves them to and from a small XML file.
 * UpdateUserPreferences changes memory only until SaveSettingsFile writes every pair;
 * LoadSettingsFile merges a file over what is held, leaving names it lacks unchanged.
 */
using System.Collections.Generic;
using System.Xml.Linq;

namespace ZalleDor
{
    /// <summary>
    /// A set of named values kept in a small XML file: &lt;Settings&gt;&lt;Setting Name="" Value="" /&gt;...
    /// </summary>
    public class UserPreferencesGeneric
    {
        private Dictionary<string, string> preferences = new Dictionary<string, string>();

        public void UpdateUserPreferences(string name, string value)
        {
            // Setting a name again replaces its value.
            preferences[name] = value;
        }

        public string GetUserPerferences(string name, string defaultValue)
        {
            string value;
            return preferences.TryGetValue(name, out value) ? value : defaultValue;
        }

        public void LoadSettingsFile(string path)
        {
            if (!ApplicationPath.FileExists(path))
            {
                return;
            }
            // A missing file leaves the current values as they are.
            foreach (XElement setting in XDocument.Load(ApplicationPath.ToLocalPath(path)).Root.Elements("Setting"))
            {
                // A later Setting with the same Name overwrites an earlier one; a Setting without
                // a Name attribute gives a null key, which the dictionary rejects with an
                // exception.
                preferences[(string)setting.Attribute("Name")] = (string)setting.Attribute("Value");
            }
        }

        public void SaveSettingsFile(string path)
        {
            XElement root = new XElement("Settings");
            foreach (KeyValuePair<string, string> pair in preferences)
            {
                // A null value is saved as "", so it reads back as an empty string, not as the
                // default.
                root.Add(new XElement("Setting", new XAttribute("Name", pair.Key), new XAttribute("Value", pair.Value ?? "")));
            }
            new XDocument(root).Save(ApplicationPath.ToLocalPath(path));
        }
    }
}
