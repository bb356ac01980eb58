/*
 * Runs the plug-in's checks the way the host does, with the stub plug-in and enterprise mode
 * switched on and off by environment variables. The constructor and Dispose both clear those
 * variables, and xUnit makes a fresh instance for each test and disposes it, so every test starts
 * with no server and no enterprise mode and leaves none behind. Run executes all checks for one
 * context and keeps the one non-null result, which the tests then check for its passed flag and
 * resource text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Sage.DataMgmt.SqlVerifier.Internal;
using Sage.Environment.Verification;
using Sage.Environment.Verification.ObjectModel;
using Xunit;

namespace Sage.DataMgmt.SqlVerifier.Tests
{
    /// <summary>
    /// Runs the checks as the host does; the tests set the environment, so they stay in one class.
    /// </summary>
    public sealed class SystemCheckTests : IDisposable
    {
        public SystemCheckTests()
        {
            // Clearing before the test too means that a value set outside the tests can't switch
            // on the plug-in or enterprise mode.
            Dispose();
        }

        public void Dispose()
        {
            System.Environment.SetEnvironmentVariable("SQLVERIFIER_ENTERPRISE", null);
            System.Environment.SetEnvironmentVariable("SQLVERIFIER_SERVER", null);
        }

        private static ISystemCheckResult Run(ExecutionContext context, params String[] arguments)
        {
            // Single throws when no check or more than one check answers the context, so every
            // test that calls Run also asserts that exactly one check runs per context.
            return new SystemCheckFactory().CreateSystemChecks()
                .Select(check => check.Execute(context, arguments))
                .Single(result => result != null);
        }

        [Fact]
        public void Factory_hands_both_checks_read_only_each_for_its_context()
        {
            // Typed as IList so that IsReadOnly can be read; the expected order is the install
            // check first, then the runtime check.
            IList<ISystemCheck> checks = new SystemCheckFactory().CreateSystemChecks();

            Assert.True(checks.IsReadOnly);
            Assert.Equal(new[] { Strings.PreReqInstallTitle, Strings.RuntimeCheckTitle }, checks.Select(check => check.Title));
            // The test expects each check to give null in the other context and not to run at all.
            Assert.Null(checks[0].Execute(ExecutionContext.Runtime, new String[0]));
            Assert.Null(checks[1].Execute(ExecutionContext.Install, new String[0]));
        }

        [Theory]
        [InlineData(ExecutionContext.Install)]
        [InlineData(ExecutionContext.Runtime)]
        public void Checks_pass_when_the_plugin_server_answers(ExecutionContext context)
        {
            // Port 0 lets the system pick a free port, which is read back from LocalEndpoint after
            // Start; the listener only has to accept the stub plug-in's TCP connect.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                System.Environment.SetEnvironmentVariable("SQLVERIFIER_SERVER", "127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
                Assert.True(Run(context).Passed);
            }
            finally
            {
                // Stopping in finally frees the port even when the assertion throws.
                listener.Stop();
            }
        }

        [Theory]
        [InlineData(null, nameof(Strings.PrereqAccountingSummary))]
        [InlineData("true", nameof(Strings.PrereqEnterpriseSummary))]
        public void Install_skips_prerequisites_for_a_workstation_and_enterprise_wins(String enterprise, String summary)
        {
            // Null leaves the variable unset, so the stub reads enterprise mode as false; "true"
            // turns it on.
            System.Environment.SetEnvironmentVariable("SQLVERIFIER_ENTERPRISE", enterprise);
            // No server is set, so a pass here means the check succeeds without the plug-in; the
            // bare flag reads as true.
            ISystemCheckResult result = Run(ExecutionContext.Install, "/workstation");

            Assert.True(result.Passed);
            Assert.Equal(Strings.ResourceManager.GetString(summary), result.Message);
        }

        [Theory]
        [InlineData(ExecutionContext.Install, nameof(Strings.PreReqInstallFailed), "/workstation=maybe")]
        [InlineData(ExecutionContext.Runtime, nameof(Strings.RuntimeCheckFailed))]
        public void Checks_fail_with_their_own_text_without_plugin(ExecutionContext context, String text, params String[] arguments)
        {
            // For install, "workstation=maybe" makes Boolean.Parse throw, and the test expects the
            // check to turn that into the install failure text; runtime gets no arguments and,
            // with no server set, no plug-in.
            ISystemCheckResult result = Run(context, arguments);

            Assert.False(result.Passed);
            Assert.Equal(Strings.ResourceManager.GetString(text), result.Message);
        }
    }
}
