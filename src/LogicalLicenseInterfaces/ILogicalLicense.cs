using System;
using System.Collections.Generic;
using Agilent.SA.LicenseCommonInterfaces;
using Agilent.SA.PhysicalLicenseInterfaces;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.LogicalLicenseInterfaces
{
    //
    // A callback interface intended to unseqester a logical feature when it's subscribed physical license becomes invalid
    // at any point in time.
    //
    //  In addition, provide a property so that the callback issuer can subscibe specifically avoiding
    //  multiple callbacks as a result.
    public interface ILogicalLicenseCallback
    {
        string Feature { get;  }

        /// <summary>
        /// Signature matches EventHandler so it can be passed to ILogicalLicenseHandler.Subscribe.
        /// </summary>
        void OnChanged(object sender, EventArgs args);
    }

    // -------------------------------------------------------------------
    // An ILogicalLicenseId is only intended to only identify the license.
    // No behavior or member variables other than the unique 'id' should be used.
    //
    public interface ILogicalLicenseId
    {
        string Feature { get; }
    }

    // -------------------------------------------------------------------
    // ILogicalLicenseInfo
    // An interface intended to provide read-only access to information connected to a license.
    // This interface In addition to the Id should be sufficient, including currect state, to 
    // allow a client to act on the LogicalLicense correctly.
    public interface ILogicalLicenseInfo : ILogicalLicenseId
    {
        PhysicalLicenseVersion Version { get; }
        string VersionText { get; }
        bool State { get;  }
        ILogicalLicensePropertyBase Property { get; }

        // Useful for display purposes, for instance "MXU87040A" or "DVB-T/H".
        string DisplayFeature { get; }

        string Id { get; }
        /// <summary>
        /// ILogicalLicense hides this read-only member with a settable one of the same name.
        /// </summary>
        string  PublicKeyToken { get; }
    }

    // -------------------------------------------------------------------
    // The generic LogicalLicensePropertyObject
    //
    public interface ILogicalLicensePropertyBase : IComparable<ILogicalLicensePropertyBase>
    {
        string LogicalLicenseName { get; }
        void Reset();
        /// <summary>
        /// Returns true when the stored value changed.
        /// </summary>
        bool Update(ILogicalLicensePropertyBase other);
        bool IsDefaultValue { get;  }

        // This is here to allow construction of an interface to the underlying object to
        // provide the IHighPerfVideo, for instance the IFrequencyRangeProperty interface.  
        Type ValueType { get; }

        // Helpful for passing a propery back to a client but where the caller does not know the property type.
        // (Use sparingly since it does a 'box' operation on all the value types.)
        Object ValueAsObject { get; }
        /// <summary>
        /// Boxes value types, like ValueAsObject, but resolves the value for one physical license
        /// key.
        /// </summary>
        object GetValueAsObject(PhysicalLicenseKey licenseKey);
    }


    public interface ILogicalLicenseProperty<T> : ILogicalLicensePropertyBase, IComparable<ILogicalLicensePropertyBase>, IComparable<ILogicalLicenseProperty<T>>
        where T : IComparable
    {
        T DefaultValue { get; }

        T Value { get; }

        // Normally, use the T Value property. Otherwise, a polymorphic value return is needed.
        T CopyValue();

        bool Update(ILogicalLicenseProperty<T> other);
        bool Update(string key, T other);
        /// <summary>
        /// Gives the value that applies to one dependent physical license, which may differ from
        /// Value.
        /// </summary>
        T GetValue(PhysicalLicenseKey licenseKey);
    }



    // -------------------------------------------------------------------
    // A LogicalLicense Interface
    // 
    // Note the ILogicalLicensePropertyBase as the problem is that different classes have different property values
    // such as FrequencyRangeProperty, but in order to hold this data to initialize the InstAppBase we have to specify the
    // class data type here. InstAppBase will pick up the licensed dependent property and cast it back to the correct type.
    public interface ILogicalLicense : ILogicalLicenseInfo, ILogicalLicenseId, IAppInfoLogicalLicense
    {
        /// <summary>
        /// Sorted by PhysicalLicenseKey.CompareTo, so two keys that differ only in the case of the
        /// feature count as the same key.
        /// </summary>
        SortedSet<PhysicalLicenseKey> DependentLicenses { get; }
        string PublicKeyToken { get; set; }
        
        /// <summary>
        /// Initialize the LogicalLicense. Upon First execution ONLY, set up the
        /// License-Feature-Option(s) mapping, serial number, and model support stuff. 
        /// Once completed, ready to take subscriptions to more license hints.
        /// </summary>
        void Initialize();

        /// <summary>
        /// Invoke the callbacks subscribed to this Logical license.
        /// </summary>
        /// <param name="args">The LogicalLicenseChanged event data.</param>
        void Notify(LogicalLicenseChangedEventArgs args);

        /// <summary>
        /// Called per dependent physical key; Notify passes the resulting logical change on to
        /// subscribers.
        /// </summary>
        void OnChanged(PhysicalLicenseKey key, PhysicalLicenseChangedEventArgs args);

    }

    /// <summary>
    /// Event Types indicating the action taken against a license.
    /// </summary>
    public enum LogicalLicenseEventType
    {
        /// <summary>
        /// undefined
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// License Installed
        /// </summary>
        Installed,

        /// <summary>
        /// License Removed
        /// </summary>
        Removed,

        /// <summary>
        /// License Expired
        /// </summary>
        Expired
    }

    /// <summary>
    /// Metadata pieces of a LogicalLicenseProperty.
    /// </summary>
    public enum LogicalLicenseInfoItem
    {
        /// <summary>
        /// The Feature name of the LogicalLicense.
        /// </summary>
        Feature = 0,
        /// <summary>
        /// Values follow Feature = 0 in declaration order, so reordering changes the stored
        /// numbers.
        /// </summary>
        Version,
        State,
        Property,
        UI
    }
}
