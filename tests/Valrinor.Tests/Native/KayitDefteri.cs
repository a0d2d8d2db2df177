using System;
using System.IO;
using System.Runtime.CompilerServices;

namespace Valrinor.Tests.Native
{
    /// <summary>
    /// Mono keeps the local machine registry under MONO_REGISTRY_PATH (else /etc/mono/registry) and
    /// reads it once, at the first registry access; the tests get their own store beside the test
    /// assembly unless the variable is already set.
    /// </summary>
    internal static class KayitDefteri
    {
        [ModuleInitializer]
        internal static void Kur()
        {
            if (Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH") == null)
                Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "registry"));
        }
    }
}

namespace System.Runtime.CompilerServices
{
    /// <summary>net48 lacks this attribute; the compiler only needs its name.</summary>
    [AttributeUsage(AttributeTargets.Method, Inherited = false)]
    internal sealed class ModuleInitializerAttribute : Attribute
    {
    }
}
