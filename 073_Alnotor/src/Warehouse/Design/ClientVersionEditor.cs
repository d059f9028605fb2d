/*
 * Reads the assembly version of the client executable that sits on a connected device, after the
 * user confirms in a yes/no box. GetClientVersion connects a Terminal and copies the executable
 * from the client directory in the settings to a temporary file. It then loads the file's bytes
 * into a separate AppDomain to read the version, unloads that domain and deletes the file. Its
 * finally block disconnects the terminal and resets the cursor. EditValue returns the version,
 * returns the old value if reading fails, or returns the base editor's result if the user
 * declines.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using System.IO;
using Alnotor.Warehouse;
using System.Windows.Forms.Design;
using System.Drawing.Design;

namespace Alnotor.Warehouse.Design
{
  class ClientVersionEditor : UITypeEditor
  {
    public ClientVersionEditor()
    {
    }

    public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
    {
      return UITypeEditorEditStyle.Modal;
    }

    private Version GetClientVersion()
    {
      Terminal term = new Terminal();
      try
      {
        Cursor.Current = Cursors.WaitCursor;
        string exeName = Path.GetTempFileName();
        term.Connect();
        term.CopyFileFromDevice(exeName, Path.Combine(Settings.CurrentSettings.WarehouseClientDir, "ZalvaVik.exe"), true);
        AppDomain appDomain = AppDomain.CreateDomain("client");
        byte[] binary;
        using (FileStream fs = new FileStream(exeName, FileMode.Open, FileAccess.Read, FileShare.Read))
        {
          using (BinaryReader rdr = new BinaryReader(fs))
          {
            binary = rdr.ReadBytes((Int32)fs.Length);
          }
        }
        // The assembly is loaded from a byte array, not from the path, so the temporary file stays
        // unlocked and can be deleted below.
        Assembly asm = appDomain.Load(binary);
        Version version = asm.GetName().Version;
        AppDomain.Unload(appDomain);
        // A failed delete is ignored; the version read is still returned.
        try { File.Delete(exeName); }
        catch { }

        return version;
      }
      finally
      {
        // This runs on success and on any exception from connecting, copying or loading, so the
        // terminal is always disconnected.
        term.Disconnect();
        Cursor.Current = Cursors.Default;
      }
    }

    public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, object value)
    {
      object retObj;
      DialogResult result = MessageBox.Show(
                    MultiLang.TR.Translate("BLJTWQ-2171", "Get the client version?"),
                    MultiLang.TR.Translate("BLIWTQ-1779", "ZalvaVik - Control Panel"),
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question);
      if (result == DialogResult.Yes)
      {
        try
        {
          retObj = GetClientVersion();
        }
        catch (Exception ex)
        {
          // Any failure is logged and shown to the user, and the property keeps its previous
          // value.
          Log.Write("ClientVersionEditor.GetClientVersion: " + ex.Message);
          MessageBox.Show(string.Format(MultiLang.TR.Translate("BLJTXw-2172", "Error when getting the client version: {0}"), ex.Message),
                          MultiLang.TR.Translate("BLIVdQ-1741", "Error"),
                          MessageBoxButtons.OK, MessageBoxIcon.Error);
          retObj = value;
        }
      }
      else
        return base.EditValue(context, provider, value);
      return retObj;
    }
  }
}
