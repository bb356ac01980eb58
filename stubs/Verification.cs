// Stand-in for the host's verification framework, which can't be had here: the members that the
// plug-in and the example call.
using System;
using System.Collections.ObjectModel;
using Sage.Environment.Verification.ObjectModel;

namespace Sage.Environment.Verification
{
    public enum ExecutionContext
    {
        Install,
        Runtime
    }

    /// <summary>
    /// The execution context in which a check runs
    /// </summary>
    public sealed class ExecutionContextConditionAttribute : Attribute
    {
        public ExecutionContextConditionAttribute(ExecutionContext context)
        {
            Context = context;
        }

        public ExecutionContext Context { get; }
    }

    public interface IProblemFixerInfo
    {
    }

    public sealed class SystemCheckResult : ISystemCheckResult
    {
        public bool Passed { get; private set; }

        public String Message { get; private set; }

        public static ISystemCheckResult CreatePassResult(ISystemCheck check, String message)
        {
            return new SystemCheckResult { Passed = true, Message = message };
        }

        public static ISystemCheckResult CreateFailResult(ISystemCheck check, String message)
        {
            return new SystemCheckResult { Passed = false, Message = message };
        }
    }
}

namespace Sage.Environment.Verification.ObjectModel
{
    public interface ISystemCheckFactory
    {
        ReadOnlyCollection<ISystemCheck> CreateSystemChecks();
    }

    public interface ISystemCheck
    {
        String Title { get; }

        /// <summary>
        /// Runs the check with the host's arguments; null when its condition names another context
        /// </summary>
        ISystemCheckResult Execute(ExecutionContext context, String[] arguments);
    }

    public interface ISystemCheckResult
    {
        bool Passed { get; }

        String Message { get; }
    }

    public abstract class SystemCheck : ISystemCheck
    {
        private String[] m_arguments;

        protected SystemCheck(String title)
        {
            Title = title;
        }

        public String Title { get; }

        public ISystemCheckResult Execute(ExecutionContext context, String[] arguments)
        {
            var condition = (ExecutionContextConditionAttribute)Attribute.GetCustomAttribute(GetType(), typeof(ExecutionContextConditionAttribute));
            if (condition != null && condition.Context != context)
                return null;

            m_arguments = arguments;
            return DoExecute();
        }

        protected abstract ISystemCheckResult DoExecute();

        /// <summary>
        /// Absent is false, the bare flag true, flag=value the value; throws when it is not a boolean
        /// </summary>
        protected bool GetBooleanArgument(String flag, String caption, String message)
        {
            foreach (String argument in m_arguments)
            {
                if (argument == flag)
                    return true;
                if (argument.StartsWith(flag + "="))
                    return Boolean.Parse(argument.Substring(flag.Length + 1));
            }

            return false;
        }
    }
}
