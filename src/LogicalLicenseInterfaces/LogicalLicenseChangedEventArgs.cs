/*
 * Carries the payload of a logical license change event: a license info object, the changed item
 * and the event type. All three are set once in the constructor and exposed read-only. Because it
 * is marked Serializable, serializing it also serializes the objects it references.
 */
using System;

namespace Agilent.SA.LogicalLicenseInterfaces
{
    [Serializable]
    public class LogicalLicenseChangedEventArgs : EventArgs
    {
        #region Construction
        /// <summary>
        /// Stores the references as given; no argument is checked, so any of them may be null.
        /// </summary>
        public LogicalLicenseChangedEventArgs(ILogicalLicenseInfo info, LogicalLicenseInfoItem item, LogicalLicenseEventType eventType)
        {
            m_info = info;
            m_changedItem = item;
            m_eventType = eventType;
        }
        #endregion

        #region Public properties
        public ILogicalLicenseInfo Info
        {
            get
            {
                return m_info;
            }
        }

        public LogicalLicenseInfoItem ChangedItem
        {
            get
            {
                return m_changedItem;
            }
        }

        public LogicalLicenseEventType EventType
        {
            get
            {
                return m_eventType;
            }
        }
        #endregion

        #region Member variables
        private ILogicalLicenseInfo      m_info;
        private LogicalLicenseInfoItem   m_changedItem;
        private LogicalLicenseEventType  m_eventType;
        #endregion
    }
}
