/*
 * Decides whether a web request to the data service is allowed. A request without a SOAP action is
 * treated as a file download and authorized by a path taken from its URL. A SOAP request is
 * matched to the DataStorage or UpdateService type by the .asmx name in its URL, then to the
 * method named in the action. One AuthorizationController is reused across calls, so its
 * TypeWithAuthMethods is set before each SOAP check and its Response is copied after every call.
 */
#region

using System;
using System.Security.Principal;

#endregion

namespace Alnotor.Warehouse.DataService.Authorization
{
    public class Authorization_Data_Update
    {
        private AuthorizationController _authorization;

        public Authorization_Data_Update()
        {
            DataServiceType = typeof(DataStorage);
            UpdateServiceType = typeof(UpdateService);
            _authorization = new AuthorizationController();
        }

        public string DataServiceKey
        {
            get { return "DataStorage.asmx"; }
        }

        public string UpdateServiceKey
        {
            get { return "UpdateService.asmx"; }
        }

        public Type DataServiceType { get; private set; }
        public Type UpdateServiceType { get; private set; }

        public Type CurrentType { get; private set; }

        public AuthResponse Response { get; private set; }

        public IFileAuthorizationSource FileAuthorizationSource { get; set; }

        public bool IsPermit(string url, string soapAction, IPrincipal principal)
        {
            bool permit = false;
            if (soapAction == null)
            {
                string fileName = DetermineFileAtUrl(url);
                permit = _authorization.IsPermitDownloadFile(FileAuthorizationSource, fileName, principal);
            }
            else
            {
                DetermineTypaAtUrl(url);
                _authorization.TypeWithAuthMethods = CurrentType;
                permit = _authorization.IsPermitSoapMethod(soapAction, principal);
            }
            Response = _authorization.Response;
            return permit;
        }

        public void DetermineTypaAtUrl(string url)
        {
            CurrentType = null;
            if (string.IsNullOrEmpty(url)) return;

            // DataStorage.asmx is checked first. A URL containing neither name leaves CurrentType
            // null, which makes every SOAP action forbidden.
            if (url.Contains(DataServiceKey))
            {
                CurrentType = DataServiceType;
                return;
            }
            if (url.Contains(UpdateServiceKey))
            {
                CurrentType = UpdateServiceType;
                return;
            }
        }

        public string DetermineFileAtUrl(string url)
        {
            if (string.IsNullOrEmpty(url)) return url;

            // "/WarehouseData/Connections/Base_1/Updates/UpdateModules.Collections.Data.xml"
            //возвращает то, что находится между папкой базы (Base_1) и последним "/" (Updates)
            string folderConnectionName = "Connections";
            int folderIdx = url.IndexOf(folderConnectionName);
            if (folderIdx < 0) return url; // в строке url нет "Connections"

            // With the path above, the text after "Connections/" is
            // "Base_1/Updates/UpdateModules.Collections.Data.xml". The first '/' is at 6, so the
            // start is 7; the last '/' is at 14, so the length is 14 - 1 - 7 + 1 = 7, giving
            // "Updates". Deeper paths return every folder in between.
            int startBaseNameIdx = folderIdx + folderConnectionName.Length + 1;
            string urlBaseNameFile = url.Substring(startBaseNameIdx);
            int startBaseNameIdxInner = urlBaseNameFile.IndexOf('/') + 1;
            int lengthBaseNameIdxInner = urlBaseNameFile.LastIndexOf('/') - 1 - startBaseNameIdxInner + 1;
            // For "Base_1/file.xml" the length is 6 - 1 - 7 + 1 = -1, so the file name is
            // returned. With no '/' at all, the whole remainder comes back.
            if (lengthBaseNameIdxInner < 0) return urlBaseNameFile.Substring(startBaseNameIdxInner); // файл лежит прямо в папке базы
            string baseName = urlBaseNameFile.Substring(startBaseNameIdxInner, lengthBaseNameIdxInner);
            return baseName;
        }
    }
}
