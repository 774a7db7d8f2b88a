namespace Keysight.SA.InstConfInterfaces
{
    /// <summary>
    /// The instrument's configuration service, registered by the caller with
    /// InstrumentServiceProvider.
    /// </summary>
    public interface IxSAConfiguration
    {
        /// <summary>
        /// Model number of the instrument, like "N9020B".
        /// </summary>
        string ModelNumber { get; }
    }
}
