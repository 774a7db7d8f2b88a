/*
 * Carries the payload of a physical license change event: the affected license info and the kind
 * of change. Both are set once in the constructor and exposed as read-only properties, and
 * [Serializable] lets the event data be serialized with both fields.
 */
using System;

namespace Agilent.SA.PhysicalLicenseInterfaces
{
    /// <summary>
    /// Event data for PhysicalLicenseFactory's Changed events
    /// </summary>
    [Serializable]
    public class PhysicalLicenseChangedEventArgs : EventArgs
    {
        private IPhysicalLicenseInfo m_info;
        private PhysicalLicenseEventType m_eventType;

        public PhysicalLicenseChangedEventArgs(IPhysicalLicenseInfo info, PhysicalLicenseEventType eventType)
        {
            m_info = info;
            m_eventType = eventType;
        }

        public IPhysicalLicenseInfo Info
        {
            get { return m_info; }
        }

        public PhysicalLicenseEventType EventType
        {
            get { return m_eventType; }
        }
    }
}
