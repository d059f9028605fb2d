using System.Reflection;
using System.Runtime.CompilerServices;

[assembly : AssemblyTitle("Alnotor.Windows.Controls")]
