using System;

namespace Alnotor.Core.Helpers
{
    /// <summary>
    /// Names the assemblies (file names) that a plug-in assembly needs beside those its loader already references.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ReferencedDependentAssembliesAttribute : Attribute
    {
        public ReferencedDependentAssembliesAttribute(params string[] assemblyFiles)
        {
        }
    }
}
