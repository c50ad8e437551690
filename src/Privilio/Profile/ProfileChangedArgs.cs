/*
 * Carries data about a profile setting change to event handlers. The change type, section, entry
 * and value are set once in the constructor and can only be read after that. The changing variant
 * adds a writable Cancel flag, so a handler can ask that the pending change not go ahead.
 */
using System;

namespace Privilio.Profile
{
    public class ProfileChangedArgs : EventArgs
    {
        private readonly ProfileChangeType m_changeType;
        private readonly String m_section;
        private readonly String m_entry;
        private readonly object m_value;

        public ProfileChangedArgs(ProfileChangeType changeType, String section, String entry, object value)
        {
            m_changeType = changeType;
            m_section = section;
            m_entry = entry;
            m_value = value;
        }

        public ProfileChangeType ChangeType { get { return m_changeType; } }
        public String Section { get { return m_section; } }
        public String Entry { get { return m_entry; } }
        public object Value { get { return m_value; } }
    }

    public class ProfileChangingArgs : ProfileChangedArgs
    {
        private bool m_cancel;

        public ProfileChangingArgs(ProfileChangeType changeType, String section, String entry, object value)
            : base(changeType, section, entry, value)
        {
        }

        /// <summary>
        /// Starts false because the constructor never sets m_cancel.
        /// </summary>
        public bool Cancel { get { return m_cancel; } set { m_cancel = value; } }

    }

}
