using System;
using System.Collections;
using System.Configuration.Install;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;

namespace RfidPrintingInstaller
{
    /// <summary>
    /// Класс компонента установки и де-установки COM-компонента в реестре с использованием утилиты RegAsm
    /// </summary>
    class PrintingInstaller
    {
        /// <summary>
        /// Относительный путь папок для 64 разрятных приложений в операционных системах 64 разрядных.             
        /// </summary>
        private const string Framework64Folder = @"\Framework64\";

        /// <summary>
        /// Относительный путь папок для 32 разрятных приложений операционных системах 64 разрядных.
        /// </summary>
        private const string Framework86Folder = @"\Framework\";

        /// <summary>
        /// Возвращает полный путь каталога, в котором хранятся 32 разрядные утилиты .NET Framework, для установки, де-установки COM-компонентов с помощью RegAsm.
        /// </summary>
        /// <returns>Полный путь к папке, если каталог существует или пустую строку.</returns>
        private string GetNet86Path()
        {
            string Path = RuntimeEnvironment.GetRuntimeDirectory();

            // The runtime directory ends in a version folder, e.g.
            // C:\Windows\Microsoft.NET\Framework64\v4.0.30319\. Replacing only the last
            // "\Framework64\" segment gives ...\Framework\v4.0.30319\, so the 32-bit tools of the
            // same version are found.
            int Index = Path.LastIndexOf(Framework64Folder, StringComparison.CurrentCultureIgnoreCase);
            // In a 32-bit process the path has no "\Framework64\". It is returned as is, without
            // the existence check.
            if (Index >= 0)
            {
                Path = Path.Substring(0, Index) + Framework86Folder + Path.Substring(Index + Framework64Folder.Length);

                if (!Directory.Exists(Path))
                {
                    return string.Empty;
                }
            }
            return Path;
        }

        /// <summary>
        /// Возвращает полный путь каталога, в котором хранятся 64 разрядные утилиты .NET Framework, для установки, де-установки COM-компонентов с помощью RegAsm.
        /// </summary>
        /// <returns>Полный путь к папке, если каталог существует или пустую строку.</returns>
        private string GetNet64Path()
        {
            string Path = RuntimeEnvironment.GetRuntimeDirectory();

            // "\Framework64\" never matches "\Framework\" because a "6" follows "Framework". So in
            // a 64-bit process the path is returned unchanged. A 32-bit process gets it rewritten
            // to ...\Framework64\<version>\.
            int Index = Path.LastIndexOf(Framework86Folder, StringComparison.CurrentCultureIgnoreCase);
            if (Index >= 0)
            {
                Path = Path.Substring(0, Index) + Framework64Folder + Path.Substring(Index + Framework86Folder.Length);

                // A 32-bit system has no Framework64 folder. The empty result makes Register64 and
                // Unregister64 skip it.
                if (!Directory.Exists(Path))
                {
                    return string.Empty;
                }
            }

            return Path;
        }

        /// <summary>
        /// Выполняет де-регистрацию сборки .NET COM-компонента системным вызовом утилиты RegAsm
        /// </summary>
        /// <param name="assemblyName">Имя файла сборки для регистрации</param>
        private void Unregister(string regAsmPath, string assemblyName)
        {
            // /u removes the entries that Register wrote for this same file path.
            ProcessStartInfo Info = new ProcessStartInfo(regAsmPath, "\"" + assemblyName + "\" /u");

            //Установка параметров запуска
            Info.CreateNoWindow = true; Info.WindowStyle = ProcessWindowStyle.Hidden;
            // The process is awaited so the 32-bit and 64-bit passes run one after another. Its
            // exit code is not read, so a failed registration does not stop setup.
            Process RegAsm = Process.Start(Info);

            //Ожидание завершения де-регистрации
            RegAsm.WaitForExit();
        }

        /// <summary>
        /// Выполняет регистрацию сборки .NET COM-компонента вызовом системной утилиты RegAsm
        /// </summary>
        /// <param name="assemblyName">Имя файла сборки для регистрации</param>
        private void Register(string regAsmPath, string assemblyName)
        {
            // /codebase stores the file path of the library in the registry. COM clients can then
            // load it from the install folder. The path is quoted so folders with spaces stay one
            // argument.
            ProcessStartInfo Info = new ProcessStartInfo(regAsmPath, "/codebase \"" + assemblyName + "\"");
            //Установка параметров запуска
            Info.CreateNoWindow = true; Info.WindowStyle = ProcessWindowStyle.Hidden;
            Process RegAsm = Process.Start(Info);
            //Ожидание завершения регистрации
            RegAsm.WaitForExit();
        }

        /// <summary>
        /// Выполняет регистрацию исполняемой сборки используя с утилиту RegAsm 32 разрядного .NET Framework.
        /// </summary>
        /// <param name="assemblyName">Имя файла сборки для регистрации</param>
        private void Register86(string assemblyName)
        {
            string NetPath = GetNet86Path();

            // An empty path means the tools for this bitness are absent. That pass is skipped
            // silently.
            if (string.IsNullOrEmpty(NetPath))
            {
                return;
            }

            Register(Path.Combine(NetPath, "RegAsm.exe"), assemblyName);
        }

        /// <summary>
        /// Выполняет регистрацию исполняемой сборки с использованием утилиты RegAsm 64 разрядного .NET Framework.
        /// </summary>
        /// <param name="assemblyName">Имя файла сборки для регистрации</param>
        private void Register64(string assemblyName)
        {
            string NetPath = GetNet64Path();

            if (string.IsNullOrEmpty(NetPath))
            {
                return;
            }

            Register(Path.Combine(NetPath, "RegAsm.exe"), assemblyName);
        }

        /// <summary>
        /// Выполняет де-регистрацию исполняемой сборки с использованием 32 разрядной утилиты RegAsm.
        /// </summary>
        /// <param name="assemblyName">Имя файла сборки для регистрации</param>
        private void Unregister86(string assemblyName)
        {
            string NetPath = GetNet86Path();

            if (string.IsNullOrEmpty(NetPath))
            {
                return;
            }

            Unregister(Path.Combine(NetPath, "RegAsm.exe"), assemblyName);
        }

        /// <summary>
        /// Выполняет де-регистрацию исполняемой сборки с использованием 64 разрядной утилиты RegAsm.
        /// </summary>
        /// <param name="assemblyName">Имя файла сборки для регистрации</param>
        private void Unregister64(string assemblyName)
        {
            string NetPath = GetNet64Path();

            if (string.IsNullOrEmpty(NetPath))
            {
                return;
            }

            Unregister(Path.Combine(NetPath, "RegAsm.exe"), assemblyName);
        }

        /// <summary>
        /// Возвращает список сборок компонентов, которые необходимо зарегистрировать
        /// </summary>
        /// <returns>Список путей сборок.</returns>
        private string[] GetRegAsms()
        {
            // Component libraries are expected in the same folder as this installer assembly.
            string assemblyPath = typeof(PrintingInstaller).Assembly.Location;
            string assemblyFolder = Path.GetDirectoryName(assemblyPath); ;

            return new string[] {
                Path.Combine(assemblyFolder, "AddIn.VelvaVik.dll")
            };
        }

        /// <summary>
        /// Выполняет установку сборки COM-компонента в реестре с использованием 64 и 32 разрядной утилиты RegAsm.
        /// </summary>
        /// <param name="savedState">Параметры установки .NET Framework</param>
        public void Install(IDictionary savedState)
        {
            var Assemblies = GetRegAsms();
            foreach (string Assembly in Assemblies)
            {
                // Each bitness has its own registration tool and its own registry view.
                // Registering with both lets 32-bit and 64-bit host processes create the
                // component.
                Register86(Assembly); Register64(Assembly);
            }
        }

        /// <summary>
        /// Выполняет де-установку сборки COM-компонента в реестре с использованием 64 и 32 разрядной утилиты RegAsm.
        /// </summary>
        /// <param name="savedState">Параметры установки .NET Framework</param>	
        public void OnBeforeUninstall(IDictionary savedState)
        {
            var Assemblies = GetRegAsms();
            foreach (string Assembly in Assemblies)
            {
                // Uses the same file list and both tools as Install, so every entry written on
                // setup is removed.
                Unregister86(Assembly); Unregister64(Assembly);
            }
        }
    }
}
