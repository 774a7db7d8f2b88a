using System;

namespace Agilent.SA.LogicalLicenseInterfaces
{
    /// <summary>
    /// Carries the license info, the item that changed and the kind of change to the event
    /// handlers.
    /// </summary>
    [Serializable]
    public class LogicalLicenseChangedEventArgs : EventArgs
    {
        #region Construction
        public LogicalLicenseChangedEventArgs(ILogicalLicenseInfo info, LogicalLicenseInfoItem item, LogicalLicenseEventType eventType)
        {
            // The Info property returns the value stored in m_state.
            m_state = info;
            m_changedItem = item;
            m_eventType = eventType;
        }
        #endregion

        #region Public properties
        public ILogicalLicenseInfo Info
        {
            get
            {
                return m_state;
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
        private ILogicalLicenseInfo      m_state;
        private LogicalLicenseInfoItem   m_changedItem;
        private LogicalLicenseEventType  m_eventType;
        #endregion
    }
}
