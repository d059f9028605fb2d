/*
 * Copies a shortcut file that sits beside the running executable into the device's Programs folder
 * and onto its Desktop. Main finds the executable's own directory and stops with an error box if
 * the shortcut is not there. Each destination is looked up through the native shell call and
 * handled in its own try block, so a failed Programs copy is reported without blocking the Desktop
 * copy.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;


namespace CopyLink

{

	class Program

	{
		/// <summary>
		/// Shortcut file name, used both to find the source beside the executable and to name each
		/// copy.
		/// </summary>
		static readonly String _strLink = "ZalvaVik.lnk";
		static int CSIDL_PROGRAMS = 0x0002; // Папка “Programs
		static int CSIDL_DESKTOPDIRECTORY = 0x0010; // Папка “Desktop”

        /// <summary>
        /// Imported from coredll.dll; Main treats a return value of 1 as success and then reads the
        /// path from the buffer.
        /// </summary>
        [DllImport("coredll.dll", EntryPoint = "SHGetSpecialFolderPath", SetLastError = true)]
        private static extern int SHGetSpecialFolderPath(IntPtr hwndOwner, StringBuilder lpszPath, int nFolder, [MarshalAs(UnmanagedType.Bool)] bool fCreate);

        static void Main(string[] args)
		{
            // CodeBase is URI-style, so the scheme prefix is stripped below to leave a plain path
            // for Path.GetDirectoryName.
            string strDirPath = Assembly.GetExecutingAssembly().GetName().CodeBase;

            if (strDirPath.StartsWith("file://"))
                strDirPath = strDirPath.Substring("file://".Length);

            string strDir = Path.GetDirectoryName(strDirPath);
            string strFilePath = Path.Combine(strDir, _strLink);

            if (!File.Exists(strFilePath))
            {
                MessageBox.Show("Файл " + strFilePath + " не найден", "Ошибка", MessageBoxButtons.OK,
                                MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                return;
            }

            try
            {
                string _strPathToSave1 = null;

                StringBuilder folderPath = new StringBuilder(512);

                // fCreate is false, so a missing folder is not created; the Directory.Exists check
                // then sends that case to the warning.
                int nRes = SHGetSpecialFolderPath((IntPtr)0, folderPath, CSIDL_PROGRAMS, false);
                if (nRes == 1)
                    _strPathToSave1 = folderPath.ToString();

                if (!string.IsNullOrEmpty(_strPathToSave1) && Directory.Exists(_strPathToSave1))
                {
                    var strDestFilePath = Path.Combine(_strPathToSave1, _strLink);
                    // Overwrite is true, so rerunning replaces an earlier copy instead of
                    // throwing.
                    File.Copy(strFilePath, strDestFilePath, true);
                }
                else
                {
                    MessageBox.Show("Не удалось получить путь папки \"Программы\"", "Ошибка", MessageBoxButtons.OK,
                                    MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Ошибка при копировании " + ex.Message, "Ошибка", MessageBoxButtons.OK,
                                MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }


            // Same steps for the Desktop, in a separate try so they still run when the Programs
            // copy failed.
            try
            {
                string _strPathToSave2 = null;

                StringBuilder folderPath = new StringBuilder(512);

                int nRes = SHGetSpecialFolderPath((IntPtr)0, folderPath, CSIDL_DESKTOPDIRECTORY, false);
                if (nRes == 1)
                    _strPathToSave2 = folderPath.ToString();

                if (!string.IsNullOrEmpty(_strPathToSave2) && Directory.Exists(_strPathToSave2))
                {
                    var strDestFilePath = Path.Combine(_strPathToSave2, _strLink);
                    File.Copy(strFilePath, strDestFilePath, true);
                }
                else
                {
                    MessageBox.Show("Не удалось получить путь папки \"Рабочий стол\"", "Ошибка", MessageBoxButtons.OK,
                                    MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Ошибка при копировании " + ex.Message, "Ошибка", MessageBoxButtons.OK,
                                MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
        }
	}
}
