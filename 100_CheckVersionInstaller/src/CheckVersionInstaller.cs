/*
 * Runs a pre-install check that reformats the "ver" parameter into a dotted version and compares
 * it with this package's entry in a downloaded XML version list. If the list has a newer version,
 * the user may abort and open the download link. Installation is then refused while either of the
 * two named services is still registered. Only an InstallException stops the install;
 * OnBeforeInstall shows any other failure in a message box and lets installation continue.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.ServiceProcess;
using System.Diagnostics;
using System.Net;

namespace CheckVersionInstaller
{
  [RunInstaller(true)]
  public class CheckVersionInstaller : Installer
  {
      /// <summary>
      /// Stays empty unless a usable "ver" parameter arrives, and while empty the online check is
      /// skipped entirely.
      /// </summary>
      string version = "";
      string printServiceName = "ZalvaVik 2008 print server";
      string mainServiceName = "ZalvaVik 2008 server";
      /// <summary>
      /// Matched against the id attribute of ObjectVersion elements in the downloaded list.
      /// </summary>
      string checkId = "ZalvaVik2008.msi";
      string downloadPath = "http://www.vendor.example/downloads/ZalvaVik.msi";
      private IContainer components = null;

    public CheckVersionInstaller()
    {
      InitializeComponent();
    }

    protected override void OnBeforeInstall(IDictionary savedState)
    {
        try
        {
            if (Context.Parameters.ContainsKey("ver"))
            {
                string p = Context.Parameters["ver"];
                if (!string.IsNullOrEmpty(p))
                {
                    int idx = p.LastIndexOf('.');
                    // When the input has no dot, starts with one, or has three or fewer characters
                    // after the last dot, version stays empty.
                    if (idx > 0 && p.Length > idx + 3)
                        version = p.Substring(0, idx + 3) + "." + p.Substring(idx + 3);
                }
            }
            if (!string.IsNullOrEmpty(version))
            {
                string newVersion = CheckNewVersion();
                if ((checkId != "") && (!string.IsNullOrEmpty(newVersion)))
                {
                    DialogResult r = MessageBox.Show(string.Format("На сайте обнаружена новая версия программы {0}. Прервать текущую установку ({1}) и скачать новую версию?", newVersion, version), "Проверка наличия новой версии", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    if (r == DialogResult.Yes)
                    {
                        try
                        {
                            System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo("IExplore.exe", downloadPath);
                            System.Diagnostics.Process.Start(startInfo);
                            startInfo = null;
                        }
                        catch { }
                        // Thrown whether or not the browser started, so answering Yes always
                        // aborts this install.
                        throw new InstallException("Вы выбрали загрузку новой версии. Текущая установка прервана. Запуск новой версии на установку необходимо сделать вручную, после закрытия текущей установки.");
                    }
                }
            }
            // Runs even when the version check was skipped or the user answered No.
            CheckOldServices();
        }
        catch (InstallException)
        {
            // Rethrown so the installer aborts; any other exception is only reported and
            // installation goes on.
            throw;
        }
        catch (Exception ex)
        {
            MessageBox.Show(ex.Message + " " + ex.StackTrace);
        }
        base.OnBeforeInstall(savedState);
    }
    
    private void CheckOldServices()
    {
        ServiceController[] svr = null;
        try
        {
            svr = ServiceController.GetServices();
        }
        catch
        {
            // If the service list can't be read, the check is skipped instead of blocking
            // installation.
            return;
        }
        if (svr != null)
        {
            foreach (ServiceController s in svr)
            {
                if (s.ServiceName == mainServiceName)
                    throw new InstallException("Обнаружен зарегистрированный сервис " + mainServiceName + ". Возможно Вы не удалили старую версию или требуется перезагрузка компьютера для ее полного удаления.");
                if (s.ServiceName == printServiceName)
                    throw new InstallException("Обнаружен зарегистрированный сервис " + printServiceName + ". Возможно Вы не удалили старую версию или требуется перезагрузка компьютера для ее полного удаления!");
            }
        }
    }

    public override void Install(IDictionary stateSaver)
    {
        base.Install(stateSaver);
    }

    private string CheckNewVersion()
    {
        // A fixed name in the temp folder, so each run overwrites the previous download.
        string s = Path.Combine(Path.GetTempPath(), "alnotor_versions.xml");
        try
        {
            System.Net.WebClient c = new System.Net.WebClient();
            // The optional custom-action parameter "versionsurl" points the check at another copy of the list.
            c.DownloadFile(Context.Parameters["versionsurl"] ?? "http://vendor.example/ru/data/versions.xml", s);
            XmlDocument doc = new XmlDataDocument();
            // With a null resolver, loading the downloaded file does not fetch any external
            // resources it references.
            doc.XmlResolver = null;
            doc.Load(s);
            // Only direct children of the root element are scanned, and the first matching node
            // whose versions both parse decides the result.
            foreach (XmlNode n in doc.DocumentElement.ChildNodes)
            {
                if (n.Name == "ObjectVersion")
                {
                    XmlAttribute idAttr = n.Attributes["id"];
                    if ((idAttr == null) || (idAttr.Value != checkId))
                        continue;
                    XmlAttribute verAttr = n.Attributes["version"];
                    if ((verAttr == null) || (verAttr.Value == null))
                        continue;
                    try
                    {
                        // If either string fails to parse, the empty catch lets the scan move on
                        // to the next node.
                        Version newVer = new Version(verAttr.Value);
                        Version curVer = new Version(version);
                        if (curVer < newVer)
                            return verAttr.Value;
                        return "";
                    }
                    catch { }
                }
            }
        }
        catch { return ""; }
        return "";
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
    }
  }
}
