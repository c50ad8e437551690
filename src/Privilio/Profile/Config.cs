/*
 * Settings in an application's .exe.config. Each section is an element named after it, holding
 * <add key="entry" value="value"/> elements. With GroupName null the sections are the elements
 * right under <configuration>; otherwise they sit under an element of that name.
 */
using System.Xml;

namespace Privilio.Profile
{
    public class Config : Xml
    {
        public string GroupName { get; set; }

        public Config(string fileName) : base(fileName)
        {
            RootTag = "configuration";
            EntryTag = "add";
            EntryNameAttribute = "key";
            ValueAttribute = "value";
            GroupName = "profile";
        }

        protected override XmlElement GetRoot(XmlDocument document, bool create)
        {
            XmlElement configuration = base.GetRoot(document, create);
            if (configuration == null || string.IsNullOrEmpty(GroupName))
            {
                return configuration;
            }
            XmlElement group = configuration[GroupName];
            if (group == null && create)
            {
                group = (XmlElement)configuration.AppendChild(document.CreateElement(GroupName));
            }
            return group;
        }

        protected override string GetSectionName(XmlElement section)
        {
            return section.LocalName;
        }

        protected override XmlElement CreateSection(XmlElement root, string section)
        {
            return root.OwnerDocument.CreateElement(section);
        }
    }
}
