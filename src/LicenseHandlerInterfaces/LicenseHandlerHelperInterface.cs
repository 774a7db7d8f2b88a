using System;
using Agilent.SA.LicenseHandlerInterfaces;
using Agilent.SA.InstInterfaces;
using Agilent.SA.LicenseCommonInterfaces;
using Agilent.SA.PhysicalLicenseInterfaces;
using System.Diagnostics;
using System.Text;

namespace Agilent.SA.LicenseHandlerInterfaces
{
	/// <summary>
	/// Summary description for NotLicensedException.
	/// </summary>
	public class NotLicensedException : Exception
	{
        /// <summary>
        /// Constructor for NotLicensedException
        /// </summary>
		public NotLicensedException()
		{
		}
    }

    /// <summary>
    /// This class is a wrapper of LicenseHandlerHelper
    /// </summary>
    public class LicenseHandlerHelperWrapper : ILicenseHandlerHelperWrapper
    {
        /// <summary>
        /// Launches the license handler
        /// </summary>
        /// <param name="handlerType"></param>
        public void LaunchLicenseHandler(Type handlerType)
        {
            LicenseHandlerHelper.LaunchLicenseHandler(handlerType);
        }

        /// <summary>
        /// Return the license handler
        /// </summary>
        /// <returns></returns>
        public ILicenseHandler GetLicenseHandler()
        {
            return LicenseHandlerHelper.GetLicenseHandler();
        }
	};

    /// <summary>
    /// This class will help the client to load the LicenseHandler
    /// </summary>
    public class LicenseHandlerHelper
    {
        /// <summary>
        /// Stays -1 until GetInstrumentPort reads the "InstrumentPort" key from the service
        /// provider.
        /// </summary>
        private static int m_port = -1;
        const string HANDLER_NAME = "SALicenseHandlerFactory";

        /// <summary>
        /// Load the specified License handler in the current AppDomain
        /// </summary>
        /// <param name="handlerType">The Type of the License Handler to load</param>
        /// note: in 14.61 this method is not used inside Analyzer but some external test code uses it.
        public static void LaunchLicenseHandler(Type handlerType)
        {
            // Creates the handler and registers it, so GetLicenseHandler hands out this instance,
            // then traces the replacement instructions for the caller to follow.
            ILicenseHandler handler = (ILicenseHandler)Activator.CreateInstance(handlerType);
            InstrumentServiceProvider.AddService<ILicenseHandler>(handler);

            StringBuilder sb = new StringBuilder();
            sb.AppendLine("LicenseHandlerHelper.LaunchLicenseHandler() is now Deprecated. Instead use:");
            sb.AppendLine("\tLicenseHandlerFactory.LicenseHandlerFactory lhf = new LicenseHandlerFactory.LicenseHandlerFactory();");
            sb.AppendLine("\tInstrumentServiceProvider.AddService<ILicenseHandlerFactory>(lhf);");
            sb.AppendLine("\tInstrumentServiceProvider.AddService<ILicenseHandler>(lhf.GetInstance());");
            Trace.WriteLine(sb.ToString());
        }

        static private void GetInstrumentPort()
        {
            m_port = InstrumentServiceProvider.GetKeyValue<int>("InstrumentPort");
        }

        /// <summary>
        /// Gets the interface for thee license handler
        /// </summary>
        /// <returns></returns>
        static public ILicenseHandler GetLicenseHandler()
        {
            // The handler must already be registered with InstrumentServiceProvider, because this
            // method never creates one.
            ILicenseHandler lh = InstrumentServiceProvider.GetService<ILicenseHandler>();

            // A missing handler throws instead of returning null, so callers can use the result
            // without checking it.
            if (lh == null)
            {
                throw new Exception("We don't have a license handler");
            }

            return lh;
        }
    }

    /// <summary>
    /// This class is for event passing between Remote Object and Local Object
    /// </summary>
    public class EventHandlerHelper : System.MarshalByRefObject
    {
        /// <summary>
        /// Cascade Event that triggered whenever there is any OnDataChagned event triggered from WinForm application
        /// Note: Intentionally not thread-safe. This object is intended to be used between
        /// two singular servers (can't put a thread lock around a cross-process event we don't know
        /// anything about). In our case, the two servers are Analyzer and Instr.exe.
        /// </summary>
        public event EventHandler CascadeDataChanged;

        /// <summary>
        /// This function will trigger the event
        /// </summary>
        /// <param name="sender">The object that sends the event</param>
        /// <param name="args">The event argument</param>
        public void OnCascadeDataChanged(object sender, EventArgs args)
        {
            // Not locked, as the member note explains, so a subscriber removed on another thread
            // between the check and the call can still be invoked.
            if (CascadeDataChanged != null)
            {
                CascadeDataChanged(sender, args);
            }
        }

        /// <summary>
        /// Need this funciton to force the object live forever
        /// </summary>
        /// <returns></returns>
        public override Object InitializeLifetimeService()
        {
            // A null lease keeps the remoted object from being collected, so subscribers in the
            // other process keep receiving events.
            return null;
        }
    }

    /// <summary>
    /// This class is for cascading the DataChanged event of the license
    /// </summary>
    public class PhysicalLicenseChangeEventHelper : System.MarshalByRefObject
    {
        /// <summary>
        /// This event will cascade the change of the license between local object and remote object
        /// Note: Intentionally not thread-safe. This object is intended to be used between
        /// two singular servers (can't put a thread lock around a cross-process event we don't know
        /// anything about). In our case, the two servers are Analyzer and Instr.exe.
        /// </summary>
        
        public event PhysicalLicenseChangeEventDelegate CascadeDataChanged;

        /// <summary>
        /// This function will trigger the event
        /// </summary>
        /// <param name="key">The key of the license</param>
        /// <param name="args">The argument for the event</param>
        public void OnCascadeDataChanged(PhysicalLicenseKey key, PhysicalLicenseChangedEventArgs args)
        {
            // The same check-then-raise pattern as EventHandlerHelper. The key and args are
            // forwarded unchanged to every subscriber.
            if (CascadeDataChanged != null)
            {
                CascadeDataChanged(key, args);
            }
        }

        /// <summary>
        /// This function will force the object live forever
        /// </summary>
        /// <returns></returns>
        public override Object InitializeLifetimeService()
        {
            // A null lease means the proxy held by the other process never expires.
            return null;
        }
    }

    /// <summary>
    /// This class is for cascading the GroupDataChanged event of the license
    /// </summary>
    public class PhysicalLicenseGroupChangedHelper : System.MarshalByRefObject
    {
        /// <summary>
        /// Cascade Event of group data changed
        /// Note: Intentionally not thread-safe. This object is intended to be used between
        /// two singular servers (can't put a thread lock around a cross-process event we don't know
        /// anything about). In our case, the two servers are Analyzer and Instr.exe.
        /// </summary>
        public event PhysicalLicenseGroupChangedDelegate CascadeDataChanged;

        /// <summary>
        /// This function will trigger the event
        /// </summary>
        /// <param name="groupId">The group ID</param>
        /// <param name="licKey">The license key</param>
        /// <param name="license">The license object</param>
        /// <param name="eventType">The event type</param>
        public void OnCascadeDataChanged(string groupId, PhysicalLicenseKey licKey, IPhysicalLicense license, PhysicalLicenseEventType eventType)
        {
            // Relays all four values unchanged. With no subscribers the call does nothing.
            if (CascadeDataChanged != null)
            {
                CascadeDataChanged(groupId, licKey, license, eventType);
            }
        }

        /// <summary>
        /// This function will force the object to live forever
        /// </summary>
        /// <returns></returns>
        public override Object InitializeLifetimeService()
        {
            // A null lease gives the object an infinite lifetime, so remote subscriptions survive
            // idle periods.
            return null;
        }
    }
}
