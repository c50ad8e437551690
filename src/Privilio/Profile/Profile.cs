/*
 * Base of the settings files: a file named by Name holds sections, each holding entries with a
 * value. SetValue writes the file at once and reports the change: Changing first, whose Cancel
 * leaves the file as it was, then Changed.
 */
using System;

namespace Privilio.Profile
{
    public abstract class Profile
    {
        public string Name { get; set; }

        public event EventHandler<ProfileChangingArgs> Changing;
        public event EventHandler<ProfileChangedArgs> Changed;

        protected Profile()
        {
        }

        protected Profile(string fileName)
        {
            Name = fileName;
        }

        /// <summary>
        /// Gives null when the file does not exist.
        /// </summary>
        public abstract string[] GetSectionNames();

        public abstract string[] GetEntryNames(string section);

        /// <summary>
        /// Gives null where the section or the entry is absent. attributes is the entry's
        /// XmlAttributeCollection where the format has one, else null.
        /// </summary>
        public abstract object GetValue(string section, string entry, out object attributes);

        public void SetValue(string section, string entry, object value)
        {
            ProfileChangingArgs changing = new ProfileChangingArgs(ProfileChangeType.SetValue, section, entry, value);
            if (Changing != null)
            {
                Changing(this, changing);
            }
            if (changing.Cancel)
            {
                return;
            }
            Write(section, entry, value == null ? string.Empty : value.ToString());
            if (Changed != null)
            {
                Changed(this, new ProfileChangedArgs(ProfileChangeType.SetValue, section, entry, value));
            }
        }

        protected abstract void Write(string section, string entry, string value);
    }
}
