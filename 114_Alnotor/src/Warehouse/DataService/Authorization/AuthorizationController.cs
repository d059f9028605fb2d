/*
 * Decides whether an authenticated principal may call a SOAP method or download a file, and
 * records in Response why a request was refused. For SOAP, the action string is reduced to a
 * method name and looked up on TypeWithAuthMethods, and that method's AuthorizationPermitAttribute
 * roles are compared with the principal. For files, the roles come from an
 * IFileAuthorizationSource. Both checks reset Response first, so it holds only the last call's
 * outcome: null on success, 401 for a missing or unauthenticated principal, and 403 otherwise.
 */
#region

using System;
using System.Linq;
using System.Reflection;
using System.Security.Principal;

using Alnotor.Security;

#endregion

namespace Alnotor.Warehouse.DataService.Authorization
{
    /// <summary>
    /// SOAP action names kept as plain strings.
    /// </summary>
    public static class SoapState
    {
        public static readonly string ACTION_INITIALIZE_SERVICE = "InitializeService";
        public static readonly string ACTION_CHECK_CONNECTION = "CheckConnection";
        public static readonly string ACTION_MAIN_UPDATE = "IsMainUpdate";
        public static readonly string ACTION_USER_UPDATE = "IsUserUpdate";
    }

    // Контроллер определения разрешений запросов к сервису предоставления данных
    public class AuthorizationController
    {
        public AuthorizationController() : this(null) {}

        public AuthorizationController(Type typeWithAuthMethods)
        {
            TypeWithAuthMethods = typeWithAuthMethods;
        }

        public Type TypeWithAuthMethods { get; set; }

        //уточняющее сообщение (ответ на запрос), которое сообщает почему запрос был определен как невалидный в разрешениях доступа, и какое действие необходимо примеить для исправления доступа.
        public AuthResponse Response { get; private set; }

        public bool IsPermitSoapMethod(string soapAction, IPrincipal principal)
        {
            Response = null;
            if (!DetermineValidPrincipal(principal)) return false;
            AuthorizationPermitAttribute[] baseAttrs = GetPermitAttrAtSoapAction(soapAction);
            // Null means TypeWithAuthMethods is unset or no public method matched the action. A
            // method without permit attributes yields an empty array instead and reaches the 403
            // below.
            if (baseAttrs == null)
            {
                SetResponseForbidden();
                return false;
            }
            string[] roleAtrrs = baseAttrs.Select(a => a.Role).ToArray();
            // One matching role is enough. The role names are passed to IsInRole exactly as the
            // attributes stored them.
            foreach (string roleAtrr in roleAtrrs)
            {
                if (principal.IsInRole(roleAtrr)) return true;
            }
            SetResponseForbidden(); //authenticated, but has not rights
            return false;
        }

        public bool IsPermitDownloadFile(IFileAuthorizationSource fileAuthSource, string fileName, IPrincipal principal)
        {
            Response = null;
            if (!DetermineValidPrincipal(principal)) return false;
            bool permit = false;
            // A missing source, a missing file name or a null role list leaves permit false and
            // produces a 403.
            if (fileAuthSource != null && fileName != null)
            {
                RoleUserGroup[] roles = fileAuthSource.GetRoles(fileName);
                if (roles != null)
                {
                    foreach (RoleUserGroup role in roles)
                    {
                        if (principal.IsInRole(role.ToString()))
                        {
                            permit = true;
                            break;
                        }
                    }
                }
            }
            if (!permit) SetResponseForbidden();
            return permit;
        }

        /// <summary>
        /// A null principal, a null identity or an unauthenticated identity each set a 401 and stop
        /// the check before any role is examined.
        /// </summary>
        private bool DetermineValidPrincipal(IPrincipal principal)
        {
            if (principal == null)
            {
                SetResponseUnAuthorized();
                return false;
            }
            if (principal.Identity == null)
            {
                SetResponseUnAuthorized();
                return false;
            }

            if (principal.Identity.IsAuthenticated == false)
            {
                SetResponseUnAuthorized();
                return false;
            }
            return true;
        }

        public AuthorizationPermitAttribute[] GetPermitAttrAtSoapAction(string soapAction)
        {
            MethodInfo methodInfo = MethodAtSoapAction(soapAction);
            if (methodInfo == null) return null;
            return methodInfo.GetCustomAttributes().OfType<AuthorizationPermitAttribute>().ToArray();
        }

        public MethodInfo MethodAtSoapAction(string soapAction)
        {
            if (TypeWithAuthMethods == null || string.IsNullOrEmpty(soapAction)) return null;

            // soapAction = ".../WarehouseData/DataStorage/Ping"
            // result = "Ping"
            string actionTrimmed = soapAction.Trim(new char[] {'\"'});

            // Surrounding double quotes are removed first. With no '/' present, LastIndexOf gives
            // -1, so the start is 0 and the whole string is used as the method name.
            int startMethodNameIdx = actionTrimmed.LastIndexOf('/') + 1;
            string actionMethodName = actionTrimmed.Substring(startMethodNameIdx);

            // This overload finds only public methods, and it throws AmbiguousMatchException when
            // the type has several overloads with that name.
            return TypeWithAuthMethods.GetMethod(actionMethodName);
        }

        private void SetResponseForbidden()
        {
            Response = AuthResponse.Create_Forbidden();
        }

        private void SetResponseUnAuthorized()
        {
            Response = AuthResponse.Create_UnAuthorized();
        }
    }
}
