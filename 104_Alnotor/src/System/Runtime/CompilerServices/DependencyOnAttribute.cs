namespace System.Runtime.CompilerServices
{
    /// <summary>
    /// Names a framework assembly the add-in assembly is built on (FrameLibraries.cs declares one per assembly).
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class DependencyOnAttribute : Attribute
    {
        public string Assembly { get; set; }
    }
}
