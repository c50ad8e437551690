/*
 * Maps a named section of the configuration file to typed objects. Section.GetSection fetches it
 * by name through ConfigurationManager, and its default collection holds entries written under the
 * element name MySettings. Each entry carries three required string attributes. The collection
 * builds an Element for every entry it reads and keys it by MyKey, so a string index looks entries
 * up by that key and an int index by position.
 */
using System.Configuration;

namespace Privilio.Profile
{
    public class Element : ConfigurationElement
    {

        private const string ATTRIBUTE_MYKEY = "MyKey";
        private const string ATTRIBUTE_MYVALUE1 = "MyValue1";
        private const string ATTRIBUTE_MYVALUE2 = "MyValue2";


        /// <summary>
        /// IsKey makes MyKey the entry's identity, and GetElementKey in the collection returns the
        /// same value.
        /// </summary>
        [ConfigurationProperty(ATTRIBUTE_MYKEY, IsRequired = true, IsKey = true)]
        public string MyKey
        {
            get { return (string)base[ATTRIBUTE_MYKEY]; }
            set { base[ATTRIBUTE_MYKEY] = value; }
        }

        [ConfigurationProperty(ATTRIBUTE_MYVALUE1, IsRequired = true, IsKey = false)]
        public string MyValue1
        {
            get { return (string)base[ATTRIBUTE_MYVALUE1]; }
            set { base[ATTRIBUTE_MYVALUE1] = value; }
        }

        [ConfigurationProperty(ATTRIBUTE_MYVALUE2, IsRequired = true, IsKey = false)]
        public string MyValue2
        {
            get { return (string)base[ATTRIBUTE_MYVALUE2]; }
            set { base[ATTRIBUTE_MYVALUE2] = value; }
        }
    }

    public class ElementCollection : ConfigurationElementCollection
    {
        public ElementCollection()
        {
            // Replaces the default add tag, so each entry inside the section is written as a
            // MySettings element.
            AddElementName = "MySettings";
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            // Elements reach here from CreateNewElement, so the cast to Element is expected to
            // hold.
            return (element as Element).MyKey;
        }

        protected override ConfigurationElement CreateNewElement()
        {
            return new Element();
        }
        public Element this[string key]
        {
            get
            {
                // Gives null when no entry has this key.
                return BaseGet(key) as Element;
            }
        }
        public Element this[int ind]
        {
            get
            {
                return BaseGet(ind) as Element;
            }
        }
    }

    public class Section : ConfigurationSection
    {

        // Declare the name of the configuration section
        public const string sectionName = "MySection";

        /// <summary>
        /// The empty name together with IsDefaultCollection puts the entries directly inside the
        /// section element, with no wrapper element.
        /// </summary>
        [ConfigurationProperty("", IsDefaultCollection = true)]
        public ElementCollection MySettings
        {
            get { return (base[""] as ElementCollection); }
        }

        public static Section GetSection()
        {
            // Gives null if the file has no such section, and throws on the cast if the section is
            // registered with another handler type.
            return (Section)ConfigurationManager.GetSection(sectionName);
        }
    }
}
