/*
 * Logs every exception thrown from the code this aspect is applied to. Each log entry is built
 * from the declaring type's full name, the method name, the argument values, and the exception's
 * message and stack trace. It is written at Critical level.
 */
using BririTor.Common.AppLogger;
using PostSharp.Laos;
using System;
using System.Diagnostics;

namespace BririTor.PostSharpAspect
{
    [Serializable]
    [AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Event, AllowMultiple = true, Inherited = false)]
    public sealed class TraceLogAttribute : OnMethodBoundaryAspect
    {
        public override void OnException(MethodExecutionEventArgs eventArgs)
        {
            string className = eventArgs.Method.DeclaringType.FullName;
            string methodName = eventArgs.Method.Name;
            string paramStr = "params: ";
            var arguments = eventArgs.GetArguments();
            if (arguments != null)
            {
                for (int i = 0; i < arguments.Length; i++)
                {
                    // Values are joined with no separator, so arguments 1 and 2 give "params: 12".
                    // A null value adds nothing.
                    paramStr += arguments[i];
                }
            }
            else
            {
                // A null argument array replaces the whole prefix instead of adding to it.
                paramStr = "No param";
            }


            Exception e = eventArgs.Exception;
            string exceptionMessages = e.Message + "\nStack Trace:\n" + e.StackTrace;
            string message = $"Exception In: {className}::{methodName}({paramStr});\nException Message:\n {exceptionMessages}";
            BririTorLogger.Log(message, TraceEventType.Critical);
        }
    }
}
