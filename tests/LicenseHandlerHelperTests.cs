/*
 * Tests for finding the registered license handler through the static helper and its instance
 * wrapper, and for three event helpers that pass a raised event on to subscribers. The handler
 * tests use process-wide services, so they join the shared collection and clean it in the
 * constructor.
 */
using System;
using Agilent.SA.LicenseCommonInterfaces;
using Agilent.SA.LicenseHandlerInterfaces;
using Agilent.SA.PhysicalLicenseInterfaces;
using Xunit;

namespace Agilent.SA.Tests
{
    [Collection(ServiceCollection.Name)]
    public class LicenseHandlerHelperTests
    {
        public LicenseHandlerHelperTests()
        {
            ServiceCollection.Clean();
        }

        [Fact]
        public void GetLicenseHandlerReturnsTheRegisteredHandler()
        {
            TestLicenseHandler handler = ServiceCollection.UseFirmware("A.19.30");

            // The wrapper returns the very instance that the static helper returns.
            Assert.Same(handler, LicenseHandlerHelper.GetLicenseHandler());
            Assert.Same(handler, new LicenseHandlerHelperWrapper().GetLicenseHandler());
        }

        [Fact]
        public void GetLicenseHandlerThrowsWhenNoneIsRegistered()
        {
            // Assert.Throws checks the exact type, so a plain Exception is expected, with this
            // exact message.
            Exception error = Assert.Throws<Exception>(() => LicenseHandlerHelper.GetLicenseHandler());
            Assert.Equal("We don't have a license handler", error.Message);
            Assert.Throws<Exception>(() => new LicenseHandlerHelperWrapper().GetLicenseHandler());
        }

        [Fact]
        public void LaunchLicenseHandlerRegistersAHandlerOfTheType()
        {
            var wrapper = new LicenseHandlerHelperWrapper();
            // The helper creates and registers a handler of the given type and writes a
            // deprecation notice, which the captured trace must contain.
            string trace = ServiceCollection.CaptureTrace(() => wrapper.LaunchLicenseHandler(typeof(TestLicenseHandler)));

            ILicenseHandler handler = wrapper.GetLicenseHandler();
            Assert.IsType<TestLicenseHandler>(handler);
            Assert.Same(handler, LicenseHandlerHelper.GetLicenseHandler());
            Assert.Contains("LicenseHandlerHelper.LaunchLicenseHandler() is now Deprecated", trace);
        }
    }

    public class EventHelperTests
    {
        [Fact]
        public void EventHandlerHelperRelaysItsArguments()
        {
            var helper = new EventHandlerHelper();
            // Raising the event before anyone subscribes must not throw. Afterwards the subscriber
            // gets the same sender and args instances.
            helper.OnCascadeDataChanged(this, EventArgs.Empty);
            object seenSender = null;
            EventArgs seenArgs = null;
            helper.CascadeDataChanged += (sender, args) => { seenSender = sender; seenArgs = args; };

            helper.OnCascadeDataChanged(this, EventArgs.Empty);
            Assert.Same(this, seenSender);
            Assert.Same(EventArgs.Empty, seenArgs);
        }

        [Fact]
        public void PhysicalLicenseChangeEventHelperRelaysItsArguments()
        {
            var helper = new PhysicalLicenseChangeEventHelper();
            var key = new PhysicalLicenseKey("EMC:1.000");
            // A null license is passed to the event args together with the Removed event type.
            var args = new PhysicalLicenseChangedEventArgs(null, PhysicalLicenseEventType.Removed);
            helper.OnCascadeDataChanged(key, args);
            PhysicalLicenseKey seenKey = null;
            PhysicalLicenseChangedEventArgs seenArgs = null;
            helper.CascadeDataChanged += (k, a) => { seenKey = k; seenArgs = a; };

            helper.OnCascadeDataChanged(key, args);
            Assert.Same(key, seenKey);
            Assert.Same(args, seenArgs);
        }

        [Fact]
        public void PhysicalLicenseGroupChangedHelperRelaysItsArguments()
        {
            var helper = new PhysicalLicenseGroupChangedHelper();
            var key = new PhysicalLicenseKey("EMC:1.000");
            // All four arguments are relayed. The key prints as "EMC:1.000", and the null license
            // shows as True.
            helper.OnCascadeDataChanged("EMC", key, null, PhysicalLicenseEventType.Expired);
            string seen = null;
            helper.CascadeDataChanged += (groupId, licKey, license, eventType) =>
                seen = string.Format("{0} {1} {2} {3}", groupId, licKey, license == null, eventType);

            helper.OnCascadeDataChanged("EMC", key, null, PhysicalLicenseEventType.Expired);
            Assert.Equal("EMC EMC:1.000 True Expired", seen);
        }
    }
}
