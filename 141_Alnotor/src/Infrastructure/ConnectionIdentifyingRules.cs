using System;
using System.IO;
using System.Management;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Web;
using Alnotor.Common;

namespace Alnotor.Infrastructure
{
	[ComVisible(false)]
	public class ConnectionIdentifyingRules
	{
		/// <summary>
		/// ByMachineName is on by default so that at least one identifying rule is always active.
		/// </summary>
		public ConnectionIdentifyingRules()
		{
			// Как наиболее безопасное значение принято одно из проверочных правил всегда
			// проводить проверку по ключу (MachineName)
			ByMachineName = true;
			ByWindowsUserName = false;
			ByIp = false;
		}

		/// <summary>
		/// Самый простой способ идентификации - по имени машины, с которой подключается клиент.
		/// Но несколько клиентов на одной машине все равно будут конфликтовать.
		/// </summary>
		public bool ByMachineName { get; set; }

		/// <summary>
		/// Идентификация по имени пользователя очень удобна для мобильного клиента - PPC, т.к.
		/// устройства PPC подключаются к компьютеру под аккаунтом "Пользователь".
		/// </summary>
		public bool ByWindowsUserName { get; set; }

		/// <summary>
		/// Идентификация по IP-адресу. В остальных случаях надежновсего. Однако возможны случаи одного ip на нескольких машин и несколько ip на одной машине.
		/// </summary>
		public bool ByIp { get; set; }
	}

    /// <summary>
    /// Описывает привязку каталогов обмена к компьютерам, с которыми осуществляется обмен.
    /// Папка может быть привязана к цельному имени компьютера.
    /// </summary>
    [ComVisible(false)]
    public class ExchangeFolderSettings : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Empty MachineName or WindowsUserName is shown as applying to any PC or any user.
        /// </summary>
        public ExchangeFolderSettings()
        {
            MachineName = "";
            WindowsUserName = "";
            Folder = "";
        }

        private bool forceDirectExchange = false;
        private string folder = "";

        public string MachineName { get; set; }

        public string MachineNameView { get {
            return string.IsNullOrEmpty(MachineName) ? MultiLang.TR.Translate("AXsQew-197", "For any PC") : MachineName;
        } }

        public string WindowsUserName { get; set; }
        public string WindowsUserNameView { get { return string.IsNullOrEmpty(WindowsUserName) ? MultiLang.TR.Translate("AXsQfQ-198", "For any user") : WindowsUserName; } }

        /// <summary>
        /// в этой папке осуществлется Exchanging
        /// </summary>
        public string Folder
        {
            get { return folder; }
            set
            {
                // While direct exchange is on, any value assigned is discarded and the folder
                // stays empty.
                if (forceDirectExchange)
                {
                    folder = "";
                    OnPropertyChanged("Folder");
                    return;
                }

                if (!string.IsNullOrEmpty(value))
                {
                    // Only rooted paths are accepted; an empty value clears the folder without any
                    // checks.
                    if (!Path.IsPathRooted(value))
                    {
                        throw new Exception(MultiLang.TR.Translate("AXsQfg-199", "Relative folder path specified."));
                    }
                    try
                    {
                        // Constructing DirectoryInfo only checks that the path is well formed; the
                        // folder is not required to exist.
                        new DirectoryInfo(value);
                    }
                    catch (Exception ex)
                    {
                        throw new Exception(MultiLang.TR.Translate("AXsQfw-200", "Wrong folder path"), ex);
                    }
                }
                folder = value;
                OnPropertyChanged("Folder");
            }
        }

        /// <summary>
        /// Обмен осуществлется напрямую с папкой - будут проигнорированны все установки папок обмена.
        /// В этом случае, DataService становится единственным видимым клиенту путем для осуществления
        /// Exchangin.
        /// <para/>
        /// Альтернатива - явная установка корневого КаталогОбмена в его собственный конфигуратор. В этом случае
        /// DataService не активируется для работы с устройсвом.
        /// </summary>
        public bool ForceDirectExcange
        {
            get { return forceDirectExchange; }
            set {
                // Turning direct exchange on clears the folder; turning it off does not restore
                // the previous value.
                if (value) folder = "";
                forceDirectExchange = value;
                // An empty property name signals that every property may have changed, since
                // Folder and FolderMode also change here.
                OnPropertyChanged("");
            }
        }

        public bool FolderMode { get { return !forceDirectExchange; } }
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(name));
            }
        }
    }
}
