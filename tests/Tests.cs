/*
 * Tests the resolver from a copy loaded in a separate load context, checking that it finds a DLL
 * saved beside that copy and still fails for an unknown name. Also calls
 * TraceLogAttribute.OnException directly and checks the text it appends to BririTor.log.
 */
using System;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.Loader;
using BririTor.PostSharpAspect;
using PostSharp.Laos;
using Xunit;
using ZALRILOR;

namespace BririTor.Tests
{
    public class ResolverTests
    {
        [Fact]
        public void LoadsUnlistedDllFromAssemblyFolder()
        {
            // 测试宿主自己会从 bin 目录解析 dll, 故把本程序集复制到只有它知道的目录
            var dir = Directory.CreateTempSubdirectory().FullName;
            var copy = Path.Combine(dir, "BririTor.Common.AppLogger.dll");
            File.Copy(typeof(ZalrilorAssemblyResolver).Assembly.Location, copy);
            var path = Path.Combine(dir, "Sample.dll");
            // Writes a real assembly named Sample with one empty type into the temporary folder
            // only, where default probing cannot see it.
            var builder = new PersistedAssemblyBuilder(new AssemblyName("Sample"), typeof(object).Assembly);
            builder.DefineDynamicModule("Sample").DefineType("S").CreateType();
            builder.Save(path);
            // A new unnamed load context loads the copy, so the resolver's own location is the
            // temporary folder rather than the bin directory.
            var resolver = new AssemblyLoadContext(null).LoadFromAssemblyPath(copy).GetType(typeof(ZalrilorAssemblyResolver).FullName);
            resolver.GetMethod("Initialize").Invoke(null, null);
            Assert.Equal(path, Assembly.Load("Sample").Location);
            // Checks that the resolver does not hide a missing assembly.
            Assert.Throws<FileNotFoundException>(() => Assembly.Load("NoSuchDll"));
        }
    }

    public class TraceLogTests
    {
        [Fact]
        public void OnExceptionLogsCritical()
        {
            var log = Path.Combine(AppContext.BaseDirectory, "BririTor.log");
            // Deleting the log first means the checks below see only this test's output.
            File.Delete(log);
            var method = MethodBase.GetCurrentMethod();
            var e = Record.Exception((Action)(() => throw new InvalidOperationException("boom")));
            var aspect = new TraceLogAttribute();
            aspect.OnException(new MethodExecutionEventArgs(method, new object[] { "a", 1 }) { Exception = e });
            // A null argument array is the case expected to produce the "(No param)" text.
            aspect.OnException(new MethodExecutionEventArgs(method, null) { Exception = e });
            var text = File.ReadAllText(log);
            // The arguments "a" and 1 are expected joined without a separator, giving "a1".
            Assert.Contains($"[Critical] Exception In: {typeof(TraceLogTests).FullName}::{method.Name}(params: a1);", text);
            // Expects the message, a newline, "Stack Trace:", another newline, then the
            // exception's stack trace.
            Assert.Contains("boom\nStack Trace:\n" + e.StackTrace, text);
            Assert.Contains("(No param)", text);
        }
    }
}
