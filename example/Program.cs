// The host's part: runs the plug-in's checks in the context that the first argument names
// (install or runtime), with the remaining arguments as the host's arguments.
using System;
using System.Linq;
using Sage.DataMgmt.SqlVerifier;
using Sage.Environment.Verification;
using Sage.Environment.Verification.ObjectModel;

if (args.Length == 0 || !Enum.TryParse(args[0], true, out ExecutionContext context))
{
    Console.Error.WriteLine("usage: install|runtime [arguments...]");
    return 2;
}

String[] arguments = args.Skip(1).ToArray();
foreach (ISystemCheck check in new SystemCheckFactory().CreateSystemChecks())
{
    ISystemCheckResult result = check.Execute(context, arguments);
    if (result != null)
        Console.WriteLine(check.Title + ": " + (result.Passed ? "passed" : "failed") + ": " + result.Message);
}
return 0;
