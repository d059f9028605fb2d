/*
 * Runs administrator-level work on Windows in two ways: by compiling C# source from an embedded
 * resource into a temporary executable and starting it with the runas verb, or by relaunching the
 * current executable elevated. The compile path reads the resource and collects reference paths
 * from the assembly's own references plus any extra names. It then compiles to a GUID-named .exe
 * in the temp folder, starts it with quoted arguments, waits for it to exit and deletes it. The
 * relaunch path checks IsAdmin first and returns null when already elevated.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Diagnostics;
using System.Security.Principal;
using System.ComponentModel;

namespace Alnotor.Core
{
 public static class UACHelper
 {
  #region Compiling and run

  public static void RunInUAC(String pathToEmbeddedCodeFile, params String[] args)
  {
   var entry = System.Reflection.Assembly.GetExecutingAssembly();
   // The executing assembly supplies both the resource and the reference list, with no extra
   // reference names.
   RunInUAC(pathToEmbeddedCodeFile, entry, new String[0], args);
  }

  public static void RunInUAC(String pathToEmbeddedCodeFile, System.Reflection.Assembly assembly, String[] referencedAssemblies, params String[] args)
  {
   String code = "";
   using(var stream = assembly.GetManifestResourceStream(pathToEmbeddedCodeFile))
   using(var reader = new StreamReader(stream))
    code = reader.ReadToEnd();

   var provider = new Microsoft.CSharp.CSharpCodeProvider();
   var parms = new System.CodeDom.Compiler.CompilerParameters();
   // The output must be a file on disk because it is started as a separate, elevated process.
   parms.GenerateInMemory = false;
   parms.GenerateExecutable = true;
   parms.OutputAssembly = GetTempFilePathWithExtension(".exe");

   var refAssemblies = GetRefAssemblies(assembly, referencedAssemblies);

   // The collected reference paths are passed to the compiler along with the defaults.
   parms.ReferencedAssemblies.AddRange(refAssemblies.ToArray());
   var results = provider.CompileAssemblyFromSource(parms, code);

   if(results.Errors.HasErrors)
   {
    StringBuilder errors = new StringBuilder();
    foreach(System.CodeDom.Compiler.CompilerError error in results.Errors)
     errors.AppendLine(String.Format("Error ({0}): {1}",
      error.ErrorNumber, error.ErrorText));

    // Compiler messages are joined one per line into the exception text, and nothing is started.
    throw new InvalidOperationException(errors.ToString());
   }

   var proc = Process.Start(new ProcessStartInfo(parms.OutputAssembly, String.Join(" ", args.Select(QuoteArgument))) { Verb = "runas" });
   // Waiting keeps the executable from being deleted while it is still running.
   proc.WaitForExit();
   File.Delete(parms.OutputAssembly);
  }

  static List<String> GetRefAssemblies(System.Reflection.Assembly assembly, String[] referencedAssemblies)
  {
   var paths = new List<String>();

   var refs1 = referencedAssemblies.ToList();
   var refs2 = assembly.GetReferencedAssemblies().Select(x => x.FullName).ToList();
   // Union drops names that appear in both lists.
   var refs = refs1.Union(refs2).ToList();

   foreach(var item in refs)
   {
    try{
    // Names that cannot be resolved by reflection-only load are skipped silently.
    var ass = System.Reflection.Assembly.ReflectionOnlyLoad(item);
    paths.Add(ass.Location);
    }
    catch { }
   }

   return paths;
  }

  /// <summary>
  /// Backslashes are held back and doubled only before a quote or the closing quote, with one more
  /// added to escape the quote itself; for example C:\my dir\ becomes "C:\my dir\\" and a b\"c
  /// becomes "a b\\\"c".
  /// </summary>
  static String QuoteArgument(String arg)
  {
   if(String.IsNullOrEmpty(arg))
    return "\"\"";
   // Arguments without spaces, tabs or quotes pass through unchanged.
   if(arg.IndexOfAny(new[] { ' ', '\t', '"' }) < 0)
    return arg;
   var sb = new StringBuilder("\"");
   int slashes = 0;
   foreach(var c in arg)
   {
    if(c == '\\') { slashes++; continue; }
    sb.Append('\\', c == '"' ? slashes * 2 + 1 : slashes);
    slashes = 0;
    sb.Append(c);
   }
   sb.Append('\\', slashes * 2).Append('"');
   return sb.ToString();
  }

  static String GetTempFilePathWithExtension(String extension)
  {
   var path = Path.GetTempPath();
   var fileName = Guid.NewGuid().ToString() + extension;
   return Path.Combine(path, fileName);
  }

  #endregion

  #region Elevate while running

  public static Process ElevateToUACIfNeed()
  {
   return ElevateToUACIfNeed("");
  }

  public static Process ElevateToUACIfNeed(String parameters)
  {
   return ElevateToUACIfNeed(parameters, exitCurrentProcess: true);
  }

  /// <summary>
  /// Starts this process's own executable through the shell with runas, in the current directory.
  /// With exitCurrentProcess true, the caller exits with code 0 right after the start, so a process
  /// is returned only when it is false.
  /// </summary>
  public static Process ElevateToUACIfNeed(String parameters, Boolean exitCurrentProcess)
  {
   if(IsAdmin() == false)
    {
    var processStartInfo = new ProcessStartInfo();
    processStartInfo.UseShellExecute = true;
    processStartInfo.WorkingDirectory = Environment.CurrentDirectory;
    processStartInfo.FileName = Process.GetCurrentProcess().MainModule.FileName;
    processStartInfo.Arguments = parameters;
    processStartInfo.Verb = "runas";

    try
     {
     var proc = Process.Start(processStartInfo);

     if(exitCurrentProcess)
      Environment.Exit(0);

     return proc;
     }
    catch(Win32Exception ex)
     {
     // A Win32Exception from the start is rewrapped, with a message saying the application needs
     // administrator rights to restart.
     throw new InvalidOperationException("Приложению для перезапуска требуются права администратора", ex);
     }
    }
   else
    return null;
  }

  public static Boolean IsAdmin()
  {
   return new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator);
  }
  #endregion
 }
}
