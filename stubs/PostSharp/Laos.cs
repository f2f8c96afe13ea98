// Stand-in for PostSharp.Laos (PostSharp 1.x, a post-compiler that no registry here serves); it weaves nothing.
using System;
using System.Reflection;

namespace PostSharp.Laos
{
    public abstract class OnMethodBoundaryAspect : Attribute
    {
        public virtual void OnException(MethodExecutionEventArgs eventArgs)
        {
        }
    }

    public class MethodExecutionEventArgs
    {
        private readonly object[] arguments;

        public MethodExecutionEventArgs(MethodBase method, object[] arguments)
        {
            Method = method;
            this.arguments = arguments;
        }

        public MethodBase Method { get; }

        public Exception Exception { get; set; }

        public object[] GetArguments()
        {
            return arguments;
        }
    }
}
