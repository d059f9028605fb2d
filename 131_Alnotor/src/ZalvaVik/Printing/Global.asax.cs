/*
 * Sets up application-wide state when the web application starts: it stores the physical path that
 * Server.MapPath returns for an empty path as the main path and makes sure logging is ready. All
 * other lifecycle handlers do nothing.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;

namespace Alnotor.ZalvaVik.Printing
{
	public class Global : System.Web.HttpApplication
	{
		private IContainer components = null;

		public Global()
		{
			InitializeComponent();
		}

        protected void Application_Start(Object sender, EventArgs e)
        {
            // при запуске приложения запоминаем путь к главной папке.
            PathConfiguration.MainPath = Server.MapPath("");
            
            // Logging is initialized here only if nothing has done it yet, with "printer_errors"
            // and the "All" level. InitializeService later initializes it again and also replaces
            // this main path with the instance folder.
            if(Log.IsInitialized == false)
            {
                Log.Initialize("printer_errors", false, "All", false, null);
            }
        }

        protected void Session_Start(Object sender, EventArgs e)
        {

		}

		protected void Application_BeginRequest(Object sender, EventArgs e)
        {
		}

        protected void Application_EndRequest(Object sender, EventArgs e)
        {

        }

        protected void Application_AuthenticateRequest(Object sender, EventArgs e)
        {

        }

        protected void Application_Error(Object sender, EventArgs e)
        {

        }

        protected void Session_End(Object sender, EventArgs e)
        {

        }

		protected void Application_End(Object sender, EventArgs e)
        {

		}
		
		private void InitializeComponent()
		{    
			this.components = new System.ComponentModel.Container();
		}
	}
}
