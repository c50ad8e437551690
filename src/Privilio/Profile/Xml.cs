/*
 * Settings in a plain XML file: one section element per section and one entry element per entry,
 * each named by its name attribute. An entry's text is its value, and all its attributes come
 * back from GetValue.
 *   <profile>
 *     <section name="Paths\Input">
 *       <entry name="Folder" type="directory" description="Where the files are read">C:\In</entry>
 *     </section>
 *   </profile>
 * Config reuses it for the sections and entries of an .exe.config.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Privilio.Profile
{
    public class Xml : Profile
    {
        protected string RootTag = "profile";
        protected string EntryTag = "entry";
        protected string EntryNameAttribute = "name";
        /// <summary>
        /// The attribute that holds an entry's value, or null when the value is the entry's text.
        /// </summary>
        protected string ValueAttribute = null;

        public Xml()
        {
        }

        public Xml(string fileName) : base(fileName)
        {
        }

        public override string[] GetSectionNames()
        {
            XmlElement root = GetRoot(Load(), false);
            if (root == null)
            {
                return null;
            }
            List<string> names = new List<string>();
            foreach (XmlElement section in Children(root))
            {
                string name = GetSectionName(section);
                if (name != null)
                {
                    names.Add(name);
                }
            }
            return names.ToArray();
        }

        public override string[] GetEntryNames(string section)
        {
            List<string> names = new List<string>();
            XmlElement element = FindSection(GetRoot(Load(), false), section, false);
            if (element != null)
            {
                foreach (XmlElement entry in Children(element))
                {
                    if (entry.LocalName == EntryTag)
                    {
                        names.Add(entry.GetAttribute(EntryNameAttribute));
                    }
                }
            }
            return names.ToArray();
        }

        public override object GetValue(string section, string entry, out object attributes)
        {
            attributes = null;
            XmlElement element = FindEntry(FindSection(GetRoot(Load(), false), section, false), entry, false);
            if (element == null)
            {
                return null;
            }
            attributes = element.Attributes;
            if (ValueAttribute == null)
            {
                return element.InnerText;
            }
            return element.GetAttribute(ValueAttribute);
        }

        protected override void Write(string section, string entry, string value)
        {
            XmlDocument document = Load();
            XmlElement element = FindEntry(FindSection(GetRoot(document, true), section, true), entry, true);
            if (ValueAttribute == null)
            {
                element.InnerText = value;
            }
            else
            {
                element.SetAttribute(ValueAttribute, value);
            }
            document.Save(Name);
        }

        /// <summary>
        /// The element that holds the sections, made when create is true and it is missing.
        /// </summary>
        protected virtual XmlElement GetRoot(XmlDocument document, bool create)
        {
            if (document.DocumentElement == null && create)
            {
                document.AppendChild(document.CreateElement(RootTag));
            }
            return document.DocumentElement;
        }

        protected virtual string GetSectionName(XmlElement section)
        {
            return section.LocalName == "section" ? section.GetAttribute("name") : null;
        }

        protected virtual XmlElement CreateSection(XmlElement root, string section)
        {
            XmlElement element = root.OwnerDocument.CreateElement("section");
            element.SetAttribute("name", section);
            return element;
        }

        protected static IEnumerable<XmlElement> Children(XmlElement parent)
        {
            foreach (XmlNode node in parent.ChildNodes)
            {
                if (node is XmlElement)
                {
                    yield return (XmlElement)node;
                }
            }
        }

        private XmlDocument Load()
        {
            XmlDocument document = new XmlDocument();
            if (File.Exists(Name))
            {
                document.Load(Name);
            }
            return document;
        }

        private XmlElement FindSection(XmlElement root, string section, bool create)
        {
            if (root == null)
            {
                return null;
            }
            foreach (XmlElement element in Children(root))
            {
                if (GetSectionName(element) == section)
                {
                    return element;
                }
            }
            return create ? (XmlElement)root.AppendChild(CreateSection(root, section)) : null;
        }

        private XmlElement FindEntry(XmlElement section, string entry, bool create)
        {
            if (section == null)
            {
                return null;
            }
            foreach (XmlElement element in Children(section))
            {
                if (element.LocalName == EntryTag && element.GetAttribute(EntryNameAttribute) == entry)
                {
                    return element;
                }
            }
            if (!create)
            {
                return null;
            }
            XmlElement created = section.OwnerDocument.CreateElement(EntryTag);
            created.SetAttribute(EntryNameAttribute, entry);
            return (XmlElement)section.AppendChild(created);
        }
    }
}
