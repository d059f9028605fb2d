using System;
using System.Web.Services;

namespace Alnotor.Connectivity.OneC
{
    interface IWebClient: IDisposable
    {
        int Timeout { get; set; }
        bool IsStart { set; }
        bool IsStop { set; }
        string Invoke(string methodName, string @params, string idBaseSmarts);
        string InvokeWithInpersonation(string methodName, string @params, string idBaseSmarts);
        void SetUserNamePassword(string userName, string password);
        void SetUserNamePasswordWin(string userName, string password, string domain);        
    }    
}

namespace Alnotor.Connectivity.OneC.Web1CClient {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3190.0")]
    public delegate void InvokeCompletedEventHandler(object sender, InvokeCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3190.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class InvokeCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal InvokeCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
}
