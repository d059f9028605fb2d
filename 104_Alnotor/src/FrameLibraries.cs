#region Using directives

using System.Runtime.CompilerServices;

#endregion

// Framework assemblies
[assembly: DependencyOn(Assembly = "Alnotor.Connectivity")]
[assembly: DependencyOn(Assembly = "Alnotor.Barcoding")]
[assembly: DependencyOn(Assembly = "Alnotor.DataCollection")]
[assembly: DependencyOn(Assembly = "Alnotor.Infrastructure")]
