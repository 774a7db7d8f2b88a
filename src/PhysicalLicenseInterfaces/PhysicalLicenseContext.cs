namespace Agilent.SA.PhysicalLicenseInterfaces
{
    /// <summary>
    /// Enum for licensing context that come into play when doing a checkout or checkin.
    /// </summary>
    public enum PhysLicCheckoutContext
    {
        /// <summary>
        /// Checkout contexts share their numbering with the checkin contexts.
        /// </summary>
        Application = 0,
        User,
        System,
    }
    /// <summary>
    /// Checkin adds ShutDown, which has no matching checkout context.
    /// </summary>
    public enum PhysLicCheckinContext
    {
        Application = 0,
        User,
        System,
        /// <summary>
        /// ShutDown comes after the shared values so Application, User and System keep the same
        /// numbers in both enums.
        /// </summary>
        ShutDown,
    }
    
    /// <summary>
    /// The licensing context to return when doing a requery.
    /// </summary>
    public enum PhysLicCheckoutContextState
    {
        /// <summary>
        /// None means the license is not checked out; the other values mirror
        /// PhysLicCheckoutContext shifted by one.
        /// </summary>
        None = 0,
        Application,
        User,
        System
    }
}
