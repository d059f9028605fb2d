// Stand-in for the fur-marking state system's web pages (v2) that 038's MarkingWebInteractionService reads for 001's
// AddIn.CydaLix, on the marking server's port when it is started with --kiz DIR. A participant is known by its
// signing certificate's thumbprint: DIR/<thumbprint>/ holds what the system knows of it, organization.json (its
// organisation), cises.json (an array of its codes), sale.json and sold.json (its codes in stock, unmarked and marked)
// production.json (an array of the products it registered, each with its GTIN) and history.json (each code's
// events, by code). Pages: GET /v2/auth/simpleSignIn/ (the sign-in form with a
// fresh uuid), POST /v2/auth/simpleSignIn/ (uuid, data: the uuid's detached CMS signature in Base64 over its UTF-16LE
// text, inn: the signer's thumbprint; a known participant's good signature gets the session cookie), and, with the
// session, GET /v2/organization/, GET /v2/cises/, /v2/poscashier/sale/, /v2/poscashier/sold/ and
// /v2/cises/{code}/history/ with ?page=&count= (a page of the list, with totalCount; a code without events has none) and
// GET /v2/production/{gtin} (the product of that GTIN, an empty object for one it does not know). Without a
// session every page is the sign-in form.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography.Pkcs;
using System.Text;
using System.Web;
using Newtonsoft.Json.Linq;

namespace MarkingServer
{
    public class KizSystem
    {
        readonly string _dir;
        readonly HashSet<string> _uuids = new HashSet<string>();
        readonly Dictionary<string, string> _sessions = new Dictionary<string, string>();

        /// <summary>The lists read page by page, and the participant's file of each.</summary>
        static readonly Dictionary<string, string> Lists = new Dictionary<string, string>
        {
            ["/v2/cises/"] = "cises.json",
            ["/v2/poscashier/sale/"] = "sale.json",
            ["/v2/poscashier/sold/"] = "sold.json",
        };

        public KizSystem(string dir) { _dir = dir; }

        public bool Handle(HttpListenerContext ctx)
        {
            var req = ctx.Request;
            string path = req.Url.AbsolutePath;
            if (!path.StartsWith("/v2/"))
                return false;
            if (req.HttpMethod == "POST" && path == "/v2/auth/simpleSignIn/")
            {
                string body;
                using (var reader = new StreamReader(req.InputStream, Encoding.UTF8))
                    body = reader.ReadToEnd();
                var form = HttpUtility.ParseQueryString(body);
                string uuid = form["uuid"], thumbprint = form["inn"] ?? "";
                bool issued;
                lock (_uuids) issued = uuid != null && _uuids.Remove(uuid);
                if (!issued || !SignedBy(form["data"], uuid, thumbprint) || !Directory.Exists(Path.Combine(_dir, thumbprint)))
                    return SignInForm(ctx);
                string session = Guid.NewGuid().ToString("N");
                lock (_sessions) _sessions[session] = thumbprint;
                ctx.Response.Headers.Add("Set-Cookie", "kiz_session=" + session + "; path=/");
                return Write(ctx, "text/html", "<html><body>OK</body></html>");
            }
            Cookie cookie = req.Cookies["kiz_session"];
            string participant = null;
            lock (_sessions)
                if (cookie == null || !_sessions.TryGetValue(cookie.Value, out participant))
                    return SignInForm(ctx);
            string folder = Path.Combine(_dir, participant);
            if (path == "/v2/organization/")
                return Write(ctx, "application/json", File.ReadAllText(Path.Combine(folder, "organization.json")));
            string list = null;
            bool history = path.StartsWith("/v2/cises/") && path.EndsWith("/history/");
            if (history || Lists.TryGetValue(path, out list))
            {
                var items = !history ? JArray.Parse(File.ReadAllText(Path.Combine(folder, list)))
                    : (JArray)JObject.Parse(File.ReadAllText(Path.Combine(folder, "history.json")))[path.Split('/')[3]] ?? new JArray();
                int page = int.Parse(req.QueryString["page"]), count = int.Parse(req.QueryString["count"]);
                return Write(ctx, "application/json", new JObject { ["results"] = new JArray(items.Skip((page - 1) * count).Take(count)), ["totalCount"] = items.Count }.ToString());
            }
            if (path.StartsWith("/v2/production/"))
            {
                string gtin = path.Substring("/v2/production/".Length);
                var product = JArray.Parse(File.ReadAllText(Path.Combine(folder, "production.json"))).FirstOrDefault(p => (string)p["GTIN"] == gtin);
                return Write(ctx, "application/json", product == null ? "{}" : product.ToString());
            }
            ctx.Response.StatusCode = 404;
            return Write(ctx, "text/html", "");
        }

        bool SignInForm(HttpListenerContext ctx)
        {
            string uuid = Guid.NewGuid().ToString();
            lock (_uuids) _uuids.Add(uuid);
            return Write(ctx, "text/html", "<html><body><form method=\"post\"><input type=\"hidden\" id=\"uuid\" name=\"uuid\" value=\"" + uuid + "\"/></form></body></html>");
        }

        static bool SignedBy(string base64, string uuid, string thumbprint)
        {
            try
            {
                var cms = new SignedCms(new ContentInfo(Encoding.Unicode.GetBytes(uuid)), true);
                cms.Decode(Convert.FromBase64String(base64));
                cms.CheckSignature(true);
                return string.Equals(cms.SignerInfos[0].Certificate.Thumbprint, thumbprint, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception) { return false; }
        }

        static bool Write(HttpListenerContext ctx, string contentType, string text)
        {
            byte[] data = Encoding.UTF8.GetBytes(text);
            ctx.Response.ContentType = contentType + "; charset=utf-8";
            ctx.Response.ContentLength64 = data.Length;
            ctx.Response.OutputStream.Write(data, 0, data.Length);
            ctx.Response.Close();
            return true;
        }
    }
}
