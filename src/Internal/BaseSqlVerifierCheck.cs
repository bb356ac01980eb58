using System;
using Sage.DataMgmtCommon.Interfaces;
using Sage.DataMgmtCommon.Plugin;
using Sage.Environment.Verification.ObjectModel;


namespace Sage.DataMgmt.SqlVerifier.Internal
{
    /// <summary>
    /// Base class of Sql checks
    /// </summary>
    internal abstract class BaseSqlVerifierCheck : SystemCheck
    {
        /// <summary>
        /// Instantiate the check
        /// </summary>
        /// <param name="title"></param>
        public BaseSqlVerifierCheck(String title) : base(title) { }

        /// <summary>
        /// Returns null when the factory yields no SQL Server plugin, so callers must treat null as
        /// a failed check rather than call into it.
        /// </summary>
        protected ISSVChecks GetSSVSqlServerInterface()
        {
            IServerPlugin plugin = PluginMgrFactory.Factory.CreateSqlServerPlugin();
            if (plugin != null) return (plugin.CreateSSVChecks());

            return null;
        }
    }
}
