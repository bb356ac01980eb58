/*
 * Verifies the SQL Server setup at runtime by handing the work to the plugin's runtime checks,
 * passing itself for both arguments. If no plugin interface is available, it fails with the
 * runtime failure text.
 */
using Sage.Configuration.Sql;
using Sage.DataMgmtCommon.Interfaces;
using Sage.Environment.Verification;
using Sage.Environment.Verification.ObjectModel;

namespace Sage.DataMgmt.SqlVerifier.Internal
{
	/// <summary>
	/// Runtime check
	/// </summary>
    [ExecutionContextCondition(ExecutionContext.Runtime)]
    sealed internal class RuntimeCheck : BaseSqlVerifierCheck
	{
		public RuntimeCheck() : base(Strings.RuntimeCheckTitle)
		{
		}

        protected override ISystemCheckResult DoExecute()
        {
            ISSVChecks ssvChecks = GetSSVSqlServerInterface();
            if (ssvChecks != null)
                return ssvChecks.PerformRuntimeChecks(this, this);

            return SystemCheckResult.CreateFailResult(this,Strings.RuntimeCheckFailed);
		}

    }
}
