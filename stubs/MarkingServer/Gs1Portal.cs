// Stand-in for the GS1 portal's pages that 038's GS1LowLevelInteractionService reads (001's AddIn.CydaLix asks it for
// the organisation's KIZ export), on the marking server's port when it is started with --gs1 DIR. DIR holds what the
// portal knows: organisation.txt (its GLN, password and name, a line each) and the export files (*.xlsx) it has made.
// Pages: POST / (the login form: two session cookies, or the login page again), GET /Pages/ (the organisation's
// name), GET /Pages/Export (the newest export's file name), GET /Pages/Downloads (each export as a link above its
// request row), GET /Pages/File?name= (the file). A page asked without the session is 401.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Web;

namespace MarkingServer
{
    public class Gs1Portal
    {
        readonly string _dir;
        readonly HashSet<string> _sessions = new HashSet<string>();

        public Gs1Portal(string dir) { _dir = dir; }

        public bool Handle(HttpListenerContext ctx)
        {
            var req = ctx.Request;
            string path = req.Url.AbsolutePath;
            if (!(req.HttpMethod == "POST" && path == "/") && !path.StartsWith("/Pages/"))
                return false;
            string[] org = File.ReadAllLines(Path.Combine(_dir, "organisation.txt"));
            if (req.HttpMethod == "POST")
            {
                string body;
                using (var reader = new StreamReader(req.InputStream, Encoding.UTF8))
                    body = reader.ReadToEnd();
                var form = HttpUtility.ParseQueryString(body);
                if (form["LoginDiv$txtLogin"] != org[0] || form["LoginDiv$txtPassword"] != org[1])
                    return Write(ctx, 200, "<html><body><h1>LOGIN</h1><form></form></body></html>");
                string session = Guid.NewGuid().ToString("N");
                lock (_sessions) _sessions.Add(session);
                ctx.Response.Headers.Add("Set-Cookie", "ASP.NET_SessionId=" + session + "; path=/");
                ctx.Response.Headers.Add("Set-Cookie", ".ASPXAUTH=" + org[0] + "; path=/");
                return Write(ctx, 200, "<html><body>" + org[2] + "</body></html>");
            }
            Cookie cookie = req.Cookies["ASP.NET_SessionId"];
            lock (_sessions)
                if (cookie == null || !_sessions.Contains(cookie.Value))
                    return Write(ctx, 401, "");
            var exports = new DirectoryInfo(_dir).GetFiles("*.xlsx").OrderByDescending(f => f.LastWriteTimeUtc).ToList();
            switch (path)
            {
                case "/Pages/":
                    return Write(ctx, 200, "<html><body><table><tr><td>Организация</td></tr><tr><td>" + org[2] + "</td></tr></table></body></html>");
                case "/Pages/Export":
                    return Write(ctx, 200, exports.Count == 0 ? "" : exports[0].Name);
                case "/Pages/Downloads":
                    return Write(ctx, 200, "<html><body>" + string.Concat(exports.Select(f => "<table><caption><a href=\"File?name="
                        + Uri.EscapeDataString(f.Name) + "\">" + f.Name + "</a></caption><tr><td>заявка на получение кодов</td></tr></table>")) + "</body></html>");
                case "/Pages/File":
                    var file = exports.FirstOrDefault(f => f.Name == req.QueryString["name"]);
                    if (file == null)
                        return Write(ctx, 404, "");
                    return Write(ctx, 200, File.ReadAllBytes(file.FullName));
            }
            return Write(ctx, 404, "");
        }

        static bool Write(HttpListenerContext ctx, int status, string html)
        {
            return Write(ctx, status, Encoding.UTF8.GetBytes(html));
        }

        static bool Write(HttpListenerContext ctx, int status, byte[] data)
        {
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = "text/html; charset=utf-8";
            ctx.Response.ContentLength64 = data.Length;
            ctx.Response.OutputStream.Write(data, 0, data.Length);
            ctx.Response.Close();
            return true;
        }
    }
}
