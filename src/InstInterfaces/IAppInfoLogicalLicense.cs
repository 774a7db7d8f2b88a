namespace Agilent.SA.InstInterfaces
{
    /// <summary>
    /// The application-facing view of a logical license; ILogicalLicense builds on it. It adds no
    /// members of its own.
    /// </summary>
    public interface IAppInfoLogicalLicense
    {
    }
}
