// Stand-in for the SQL Server plug-in library, which can't be had here: the members that the plug-in
// calls. Its checks open a TCP connection to the server that SQLVERIFIER_SERVER (host:port) names.
using System;
using System.Net.Sockets;
using Sage.DataMgmtCommon.Interfaces;
using Sage.Environment.Verification;
using Sage.Environment.Verification.ObjectModel;

namespace Sage.DataMgmtCommon.Interfaces
{
    public interface IServerPlugin
    {
        ISSVChecks CreateSSVChecks();
    }

    public interface ISSVChecks
    {
        ISystemCheckResult PerformPreReqChecks(ISystemCheck check, SystemCheck caller);

        ISystemCheckResult PerformRuntimeChecks(ISystemCheck check, SystemCheck caller);
    }
}

namespace Sage.DataMgmtCommon.Plugin
{
    public sealed class PluginMgrFactory
    {
        public static readonly PluginMgrFactory Factory = new PluginMgrFactory();

        /// <summary>
        /// Null when no plug-in is installed: SQLVERIFIER_SERVER is unset
        /// </summary>
        public IServerPlugin CreateSqlServerPlugin()
        {
            String server = System.Environment.GetEnvironmentVariable("SQLVERIFIER_SERVER");
            return String.IsNullOrEmpty(server) ? null : new SqlServerPlugin(server);
        }
    }

    internal sealed class SqlServerPlugin : IServerPlugin, ISSVChecks
    {
        private readonly String m_server;

        public SqlServerPlugin(String server)
        {
            m_server = server;
        }

        public ISSVChecks CreateSSVChecks()
        {
            return this;
        }

        public ISystemCheckResult PerformPreReqChecks(ISystemCheck check, SystemCheck caller)
        {
            return Connect(check);
        }

        public ISystemCheckResult PerformRuntimeChecks(ISystemCheck check, SystemCheck caller)
        {
            return Connect(check);
        }

        private ISystemCheckResult Connect(ISystemCheck check)
        {
            try
            {
                int colon = m_server.LastIndexOf(':');
                using (TcpClient client = new TcpClient())
                {
                    client.Connect(m_server.Substring(0, colon), Int32.Parse(m_server.Substring(colon + 1)));
                }
                return SystemCheckResult.CreatePassResult(check, m_server + " answered");
            }
            catch (Exception e)
            {
                return SystemCheckResult.CreateFailResult(check, m_server + " did not answer: " + e.Message);
            }
        }
    }
}
