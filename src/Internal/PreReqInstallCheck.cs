/*
 * Decides during installation whether the SQL Server prerequisite checks must run, and produces
 * the check result. When they run, the result comes from the plugin's prerequisite checks, or is a
 * failure if no plugin interface can be obtained. Enterprise installs and workstation installs
 * skip the checks and pass with a summary text chosen by enterprise mode.
 */
#region using

using Sage.DataMgmtCommon.Interfaces;
using Sage.Environment.Verification;
using Sage.Environment.Verification.ObjectModel;
using System.Runtime.Remoting;
using Sage.Configuration.Sql;


#endregion

namespace Sage.DataMgmt.SqlVerifier.Internal
{
	/// <summary>
	/// Prereq implementation
	/// </summary>
	[ExecutionContextCondition(ExecutionContext.Install)]
    sealed internal class PreReqInstallCheck : BaseSqlVerifierCheck 
	{
		#region Members

		private IProblemFixerInfo m_foundProblemFixerInfo;

		/// <summary>
		/// Constructor
		/// </summary>
		public PreReqInstallCheck() : base(Strings.PreReqInstallTitle) 
		{ 
		}
		#endregion

		/// <summary>
		/// Performs the verification of the prerequisite
		/// </summary>
		/// <returns>Result</returns>
        protected override ISystemCheckResult DoExecute()
        {
            if (shouldPerformPreReqs())
            {
                // A missing plugin fails the install check with the install failure text.
                ISSVChecks ssvChecks = GetSSVSqlServerInterface();
                if (ssvChecks != null) return ssvChecks.PerformPreReqChecks(this, this);

                return SystemCheckResult.CreateFailResult(this, Strings.PreReqInstallFailed);
            }

            // Reached only when the checks were skipped. Enterprise mode is tested again so that a
            // non-enterprise workstation install falls through to the accounting summary.
            if (EnterpriseInstallationInfo.IsEnterpriseInstallationMode == true)
                return SystemCheckResult.CreatePassResult(this, Strings.PrereqEnterpriseSummary);

            // otherwise return a "skipped" pass
            return SystemCheckResult.CreatePassResult(this, Strings.PrereqAccountingSummary);
        }


        #region Private methods

        private bool shouldPerformPreReqs()
        {
            // Skip entirely if this is an enterprise install
            if (EnterpriseInstallationInfo.IsEnterpriseInstallationMode == true)
                return false;

            // The workstation flag is consulted only when enterprise mode is off, because the
            // enterprise test above returns first.
            if (getWorkstationFlag() == true)
                return false;

            return true;
        }



        private bool getWorkstationFlag()
        {
            // Any exception while reading the argument is swallowed, so a failed read counts as
            // not a workstation and the checks still run.
            try
            {
                if (GetBooleanArgument(Strings.WorkstationCmdLineFlag,
                    Strings.IsWorkstationCaption, Strings.IsWorkstationMessage) == true)
                    return true;
            }
            catch { ; }

            return false;
        }

        #endregion
    }
}
