/*
 * Describes one logical license: its feature name, display name, id, version, enabled state and an
 * attached property object, all set in the constructor and read through getters. Both
 * ILogicalLicenseInfo and ILogicalLicenseId are served by the same fields. The version is held as
 * a separate object built from the constructor argument, and VersionText reads through to it.
 */
using System;
using Agilent.SA.LicenseCommonInterfaces;

namespace Agilent.SA.LogicalLicenseInterfaces
{
    [Serializable]
    public class LogicalLicenseInfo : ILogicalLicenseInfo, ILogicalLicenseId
    {
        #region Construction
        public LogicalLicenseInfo(
            string                    feature,
            PhysicalLicenseVersion    version,
            bool                      state,
            ILogicalLicensePropertyBase    property,
            string                    displayFeature,
            string                    id
        )
        {
            m_feature = feature;
            // A new PhysicalLicenseVersion is constructed from the argument instead of storing the
            // caller's reference, so Version never returns the very object that was passed in.
            m_version = new PhysicalLicenseVersion(version);
            m_state = state;
            m_property = property;
            m_displayFeature = displayFeature;
            m_id = id;
        }
        #endregion

        #region Public properties
        public string Feature
        {
            get
            {
                return m_feature;
            }
        }

        public PhysicalLicenseVersion Version
        {
            get
            {
                return m_version;
            }
        }

        public string VersionText
        {
            get
            {
                // Reads from the stored version object, which cannot be null after the constructor
                // succeeds, because it is created with new.
                return m_version.VersionText;
            }
        }

        public bool State
        {
            get
            {
                return m_state;
            }
        }

        public ILogicalLicensePropertyBase Property
        {
            get
            {
                return m_property;
            }
        }

        public string DisplayFeature
        {
            get
            {
                return m_displayFeature;
            }
        }

        public string Id
        {
            get
            {
                return m_id;
            }
        }

         public string PublicKeyToken
         {
             get
             {
                 return m_publicKeyToken;
             }
         }
        #endregion

        #region Member variables
        private string                m_feature;
        private PhysicalLicenseVersion m_version;
        private bool                  m_state;
        private ILogicalLicensePropertyBase m_property;
        private string                m_displayFeature;
        private string                m_id;
        private string                m_publicKeyToken;
        #endregion
    }
}
