#region using

using System.Collections.Generic;
using Sage.DataMgmt.SqlVerifier.Internal;
using Sage.Environment.Verification.ObjectModel;

#endregion

namespace Sage.DataMgmt.SqlVerifier
{
	/// <summary>
	/// System check factory implementation
	/// </summary>
	sealed public class SystemCheckFactory : ISystemCheckFactory
	{
        /// <summary>
        /// Create prerequisite check list
        /// </summary>
        /// <returns>Prerequisite check list</returns>
        public System.Collections.ObjectModel.ReadOnlyCollection<ISystemCheck> CreateSystemChecks()
        {
            // Both checks are always listed; each one's execution-context attribute decides
            // whether it runs at install or at runtime.
            var result = new List<ISystemCheck>
            {
                new PreReqInstallCheck(),
                new RuntimeCheck()
            };

            // Callers get a read-only view and cannot add or remove checks.
            return result.AsReadOnly();
		}
	}
}
