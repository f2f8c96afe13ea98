/*
 * Prints the file location of each assembly named on the command line. The resolver is initialised
 * before any load so that it already applies when those names are resolved.
 */
using System;
using System.Reflection;
using BririTor.PostSharpAspect;
using PostSharp.Laos;
using ZALRILOR;

namespace Example
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            ZalrilorAssemblyResolver.Initialize();
            foreach (var name in args)
            {
                try
                {
                    Console.WriteLine(Assembly.Load(name).Location);
                }
                catch (Exception e)
                {
                    // The aspect is called directly rather than woven in, so the failure is
                    // recorded with this method and the failing name as its only argument.
                    new TraceLogAttribute().OnException(new MethodExecutionEventArgs(MethodBase.GetCurrentMethod(), new object[] { name }) { Exception = e });
                }
            }
        }
    }
}
