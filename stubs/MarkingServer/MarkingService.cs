// Stand-in for the goods-marking services (see Program.cs): the endpoints, their JSON and their state.
// True API: GET /api/v3/auth/cert/key, POST /api/v3/auth/cert/ (Bearer token) and /api/v3/auth/cert/{connectionId}
// (SUZ ClientToken), GET /api/v3/facade/identifytools/info?cis=, POST /api/v3/lk/documents/create?pg=,
// GET /api/v3/facade/doc/{id}/body. SUZ v2: POST /api/v2/{pg}/orders, GET /api/v2/{pg}/pool/status,
// GET /api/v2/{pg}/codes. Signatures are CMS (PKCS#7) signed data, as 078's ISMPCryptoAPISecurity makes them: the
// sign-in challenge attached, documents detached; a participant is known by its signing certificate's thumbprint, and
// sign-in refuses a certificate of no participant it was given, and a SUZ connection id it was not given.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MarkingServer
{
    public class MarkingService
    {
        const string SuzAuthError = "Проверка учетных данных УОТ не пройдена";
        const int SuzAuthErrorCode = 1100;
        const string SerialChars = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";

        class Challenge { public string Data; public DateTime Issued; }
        class IsmpToken { public string Signer; public DateTime Expires; }
        class OrderLine { public string Gtin; public int Quantity; public Queue<string> Pool = new Queue<string>(); public List<string> SerialNumbers; public bool SelfMade; }
        class Order { public string Id; public string Pg; public string Status = "NOT_APPROVED"; public string RejectionReason; public List<OrderLine> Lines = new List<OrderLine>(); }
        class Cis { public string Code; public string Gtin; public string Pg; public string Status; public DateTime EmissionDate; public string OwnerInn; public string ProducerInn; public DateTime? IntroducedDate; }
        class Document { public string Id; public string Type; public string Pg; public string Status = "IN_PROGRESS"; public string Body; public string Signature; public string Signer; public DateTime Received; public List<string> Errors = new List<string>(); }

        readonly object _sync = new object();
        readonly Dictionary<string, Challenge> _challenges = new Dictionary<string, Challenge>();
        readonly Dictionary<string, IsmpToken> _ismpTokens = new Dictionary<string, IsmpToken>();
        readonly Dictionary<string, string> _suzTokens = new Dictionary<string, string>();
        readonly Dictionary<string, Order> _orders = new Dictionary<string, Order>();
        readonly Dictionary<string, Cis> _cis = new Dictionary<string, Cis>();
        readonly Dictionary<string, Document> _documents = new Dictionary<string, Document>();
        readonly byte[] _tokenKey = Guid.NewGuid().ToByteArray();
        readonly RandomNumberGenerator _rng = RandomNumberGenerator.Create();
        readonly HashSet<string> _participants, _connections;

        public MarkingService(HashSet<string> participants, HashSet<string> connections)
        {
            _participants = participants;
            _connections = connections;
        }

        class HttpError : Exception
        {
            public int Status; public JObject Body;
            public HttpError(int status, JObject body) : base(body.ToString()) { Status = status; Body = body; }
        }

        public void Handle(HttpListenerContext ctx)
        {
            try
            {
                string body;
                using (var reader = new StreamReader(ctx.Request.InputStream, Encoding.UTF8))
                    body = reader.ReadToEnd();
                object result = Route(ctx.Request, body);
                if (result is string)
                    Write(ctx, 200, (string)result, "text/plain; charset=utf-8");
                else
                    Write(ctx, 200, ((JToken)result).ToString(Formatting.None), "application/json; charset=utf-8");
            }
            catch (HttpError e)
            {
                Write(ctx, e.Status, e.Body.ToString(Formatting.None), "application/json; charset=utf-8");
            }
            catch (Exception e)
            {
                Write(ctx, 500, new JObject { ["error_message"] = e.Message }.ToString(Formatting.None), "application/json; charset=utf-8");
            }
        }

        static void Write(HttpListenerContext ctx, int status, string text, string contentType)
        {
            try
            {
                byte[] data = Encoding.UTF8.GetBytes(text);
                ctx.Response.StatusCode = status;
                ctx.Response.ContentType = contentType;
                ctx.Response.ContentLength64 = data.Length;
                ctx.Response.OutputStream.Write(data, 0, data.Length);
                ctx.Response.Close();
            }
            catch (Exception) { }
        }

        object Route(HttpListenerRequest req, string body)
        {
            string path = req.Url.AbsolutePath.TrimEnd('/');
            string[] seg = path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            string method = req.HttpMethod;

            if (method == "GET" && path == "/api/v3/auth/cert/key")
                return NewChallenge();
            if (method == "POST" && path == "/api/v3/auth/cert")
                return SignIn(body, null);
            if (method == "POST" && seg.Length == 5 && path.StartsWith("/api/v3/auth/cert/"))
                return SignIn(body, seg[4]);
            if (method == "GET" && path == "/api/v3/facade/identifytools/info")
            {
                CheckBearer(req);
                return CisInfo(req.QueryString["cis"]);
            }
            if (method == "POST" && path == "/api/v3/lk/documents/create")
            {
                string signer = CheckBearer(req);
                return CreateDocument(body, req.QueryString["pg"], signer);
            }
            if (method == "GET" && seg.Length == 6 && path.StartsWith("/api/v3/facade/doc/") && seg[5] == "body")
            {
                CheckBearer(req);
                return DocumentBody(seg[4]);
            }
            if (seg.Length == 4 && seg[0] == "api" && seg[1] == "v2")
            {
                CheckClientToken(req);
                string pg = seg[2];
                if (method == "POST" && seg[3] == "orders")
                    return CreateOrder(body, pg);
                if (method == "GET" && seg[3] == "codes")
                    return TakeCodes(pg, req.QueryString["orderId"], req.QueryString["gtin"], req.QueryString["quantity"]);
            }
            if (method == "GET" && seg.Length == 5 && seg[0] == "api" && seg[1] == "v2" && seg[3] == "pool" && seg[4] == "status")
            {
                CheckClientToken(req);
                return PoolStatus(seg[2], req.QueryString["orderId"], req.QueryString["gtin"]);
            }
            throw new HttpError(404, new JObject { ["error_message"] = "No such method: " + method + " " + path });
        }

        // ---------------- sign-in ----------------

        JObject NewChallenge()
        {
            var c = new Challenge { Data = RandomText(30), Issued = DateTime.UtcNow };
            string uuid = Guid.NewGuid().ToString();
            lock (_sync) _challenges[uuid] = c;
            return new JObject { ["uuid"] = uuid, ["data"] = c.Data };
        }

        JObject SignIn(string body, string connectionId)
        {
            JObject req = ParseObject(body);
            string uuid = (string)req["uuid"];
            string data = (string)req["data"];
            Challenge c;
            lock (_sync)
            {
                if (uuid == null || !_challenges.TryGetValue(uuid, out c) || DateTime.UtcNow - c.Issued > TimeSpan.FromMinutes(10))
                    throw new HttpError(404, TokenError("404", "Provided UUID is not found or has expired"));
                _challenges.Remove(uuid);
            }
            SignedCms signed = CheckSignature(data, null);
            if (signed == null || Encoding.UTF8.GetString(signed.ContentInfo.Content) != c.Data)
                throw new HttpError(400, TokenError("400", "Invalid auth request: the signature does not verify"));
            if (!_participants.Contains(signed.SignerInfos[0].Certificate.Thumbprint))
                throw new HttpError(403, TokenError("403", "Certificate doesn't exist"));
            if (connectionId != null && !_connections.Contains(connectionId))
                throw new HttpError(403, TokenError("403", "Connection " + connectionId + " is not registered"));

            string token;
            if (connectionId == null)
            {
                DateTime expires = DateTime.UtcNow.AddHours(10);
                token = NewJwt(expires);
                lock (_sync) _ismpTokens[token] = new IsmpToken { Signer = signed.SignerInfos[0].Certificate.Thumbprint, Expires = expires };
            }
            else
            {
                token = Guid.NewGuid().ToString();
                lock (_sync) _suzTokens[token] = connectionId;
            }
            return new JObject { ["token"] = token };
        }

        static JObject TokenError(string code, string message)
        {
            return new JObject { ["code"] = code, ["error_message"] = message, ["description"] = message };
        }

        string NewJwt(DateTime expires)
        {
            string header = B64Url(Encoding.UTF8.GetBytes("{\"alg\":\"HS256\",\"typ\":\"JWT\"}"));
            var claims = new JObject
            {
                ["exp"] = (long)(expires - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds,
                ["jti"] = Guid.NewGuid().ToString(),
                ["client_id"] = "marking-server",
                ["scope"] = new JArray("trusted")
            };
            string payload = B64Url(Encoding.UTF8.GetBytes(claims.ToString(Formatting.None)));
            using (var hmac = new HMACSHA256(_tokenKey))
                return header + "." + payload + "." + B64Url(hmac.ComputeHash(Encoding.ASCII.GetBytes(header + "." + payload)));
        }

        static string B64Url(byte[] data)
        {
            return Convert.ToBase64String(data).TrimEnd('=').Replace('+', '-').Replace('/', '_');
        }

        // Returns the certificate thumbprint of the participant that signed in with this token.
        string CheckBearer(HttpListenerRequest req)
        {
            string auth = req.Headers["Authorization"];
            string token = auth != null && auth.StartsWith("Bearer ") ? auth.Substring(7) : null;
            lock (_sync)
            {
                if (token != null && _ismpTokens.TryGetValue(token, out var t) && t.Expires > DateTime.UtcNow)
                    return t.Signer;
            }
            throw new HttpError(401, new JObject { ["error_message"] = "Invalid token" });
        }

        void CheckClientToken(HttpListenerRequest req)
        {
            string token = req.Headers["ClientToken"];
            lock (_sync)
                if (token != null && _suzTokens.ContainsKey(token))
                    return;
            throw new HttpError(401, SuzError(SuzAuthError, SuzAuthErrorCode));
        }

        static JObject SuzError(string text, int code)
        {
            return new JObject
            {
                ["success"] = false,
                ["globalErrors"] = new JArray(new JObject { ["error"] = text, ["errorCode"] = code })
            };
        }

        // ---------------- SUZ orders ----------------

        JObject CreateOrder(string body, string pg)
        {
            JObject req = ParseObject(body);
            var products = req["products"] as JArray;
            if (products == null || products.Count == 0)
                throw new HttpError(400, SuzError("Order has no products", 400));
            var order = new Order { Id = Guid.NewGuid().ToString(), Pg = pg };
            foreach (JObject p in products)
            {
                order.Lines.Add(new OrderLine
                {
                    Gtin = (string)p["gtin"],
                    Quantity = (int?)p["quantity"] ?? 0,
                    SelfMade = (string)p["serialNumberType"] == "SELF_MADE",
                    SerialNumbers = (p["serialNumbers"] as JArray)?.Select(x => (string)x).ToList()
                });
            }
            lock (_sync) _orders[order.Id] = order;
            // The order is checked and its codes are made after the answer, as the service does.
            ThreadPool.QueueUserWorkItem(_ => Approve(order));
            return new JObject { ["orderId"] = order.Id, ["expectedCompletionTime"] = 100 };
        }

        void Approve(Order order)
        {
            Thread.Sleep(50);
            string reason = null;
            foreach (var line in order.Lines)
            {
                if (line.Gtin == null || line.Gtin.Length != 14 || !line.Gtin.All(char.IsDigit))
                    reason = "Invalid GTIN: " + line.Gtin;
                else if (line.Quantity <= 0)
                    reason = "Invalid quantity for GTIN " + line.Gtin;
                else if (line.SelfMade && (line.SerialNumbers == null || line.SerialNumbers.Count != line.Quantity))
                    reason = "Serial numbers do not match the quantity for GTIN " + line.Gtin;
                if (reason != null)
                    break;
            }
            lock (_sync)
            {
                if (reason != null)
                {
                    order.Status = "REJECTED";
                    order.RejectionReason = reason;
                    return;
                }
                foreach (var line in order.Lines)
                    for (int i = 0; i < line.Quantity; i++)
                    {
                        string serial;
                        do serial = line.SelfMade ? line.SerialNumbers[i] : RandomText(13);
                        while (!line.SelfMade && _cis.ContainsKey("01" + line.Gtin + "21" + serial));
                        line.Pool.Enqueue("01" + line.Gtin + "21" + serial);
                    }
                order.Status = "READY";
            }
        }

        OrderLine FindLine(string pg, string orderId, string gtin, out Order order)
        {
            if (orderId == null || !_orders.TryGetValue(orderId, out order) || order.Pg != pg)
                throw new HttpError(404, SuzError("Order not found: " + orderId, 404));
            var line = order.Lines.FirstOrDefault(l => l.Gtin == gtin);
            if (line == null)
                throw new HttpError(404, SuzError("GTIN " + gtin + " is not in order " + orderId, 404));
            return line;
        }

        JObject PoolStatus(string pg, string orderId, string gtin)
        {
            lock (_sync)
            {
                var line = FindLine(pg, orderId, gtin, out Order order);
                var result = new JObject
                {
                    ["quantity"] = line.Quantity,
                    ["left"] = order.Status == "READY" || order.Status == "CLOSED" ? line.Pool.Count : line.Quantity,
                    ["status"] = order.Status
                };
                if (order.RejectionReason != null)
                    result["rejectionReason"] = order.RejectionReason;
                return result;
            }
        }

        JArray TakeCodes(string pg, string orderId, string gtin, string quantityText)
        {
            lock (_sync)
            {
                var line = FindLine(pg, orderId, gtin, out Order order);
                if (order.Status != "READY")
                    throw new HttpError(400, SuzError("Order " + orderId + " is " + order.Status, 400));
                if (!int.TryParse(quantityText, out int quantity) || quantity <= 0)
                    throw new HttpError(400, SuzError("Invalid quantity: " + quantityText, 400));
                if (quantity > line.Pool.Count)
                    throw new HttpError(400, SuzError("Only " + line.Pool.Count + " codes left for GTIN " + gtin, 400));
                var codes = new JArray();
                for (int i = 0; i < quantity; i++)
                {
                    string code = line.Pool.Dequeue();
                    _cis[code] = new Cis { Code = code, Gtin = line.Gtin, Pg = pg, Status = "EMITTED", EmissionDate = DateTime.UtcNow };
                    codes.Add(code);
                }
                if (order.Lines.All(l => l.Pool.Count == 0))
                    order.Status = "CLOSED";
                return codes;
            }
        }

        // ---------------- True API: codes and documents ----------------

        JObject CisInfo(string code)
        {
            lock (_sync)
            {
                if (code == null || !_cis.TryGetValue(code, out Cis c))
                    throw new HttpError(404, new JObject { ["code"] = "404", ["error_message"] = "Code not found: " + code });
                var result = new JObject
                {
                    ["cis"] = c.Code,
                    ["gtin"] = c.Gtin,
                    ["sgtin"] = c.Code,
                    ["productGroup"] = c.Pg,
                    ["status"] = c.Status,
                    ["emissionDate"] = c.EmissionDate.ToString("yyyy-MM-dd'T'HH:mm:ss.fff'Z'"),
                    ["emissionType"] = "LOCAL"
                };
                if (c.OwnerInn != null)
                    result["ownerInn"] = c.OwnerInn;
                if (c.ProducerInn != null)
                    result["producerInn"] = c.ProducerInn;
                if (c.IntroducedDate.HasValue)
                    result["introducedDate"] = c.IntroducedDate.Value.ToString("yyyy-MM-dd'T'HH:mm:ss.fff'Z'");
                return result;
            }
        }

        string CreateDocument(string body, string pg, string signer)
        {
            JObject req = ParseObject(body);
            string product = (string)req["product_document"];
            string signature = (string)req["signature"];
            string type = (string)req["type"];
            string format = (string)req["document_format"];
            if (string.IsNullOrEmpty(product) || string.IsNullOrEmpty(signature) || string.IsNullOrEmpty(type))
                throw new HttpError(400, new JObject { ["error_message"] = "product_document, signature and type are required" });
            if (format != "MANUAL")
                throw new HttpError(400, new JObject { ["error_message"] = "Unsupported document_format: " + format });
            string text;
            try { text = Encoding.UTF8.GetString(Convert.FromBase64String(product)); }
            catch (FormatException) { throw new HttpError(400, new JObject { ["error_message"] = "product_document is not base64" }); }

            var doc = new Document
            {
                Id = Guid.NewGuid().ToString(),
                Type = type,
                Pg = pg ?? (string)req["product_group"],
                Body = text,
                Signature = signature,
                Signer = signer,
                Received = DateTime.UtcNow
            };
            lock (_sync) _documents[doc.Id] = doc;
            ThreadPool.QueueUserWorkItem(_ => Process(doc));
            return doc.Id;
        }

        // Checks the signature and the document, then applies it to the codes.
        void Process(Document doc)
        {
            var errors = new List<string>();
            SignedCms signed = CheckSignature(doc.Signature, Encoding.UTF8.GetBytes(doc.Body));
            if (signed == null)
                errors.Add("The signature does not match the document");
            else if (signed.SignerInfos[0].Certificate.Thumbprint != doc.Signer)
                errors.Add("The document is signed by another certificate than the sender's");

            JObject body = null;
            try { body = JObject.Parse(doc.Body); }
            catch (JsonException) { errors.Add("The document is not JSON"); }

            lock (_sync)
            {
                var codes = new List<Cis>();
                if (errors.Count == 0)
                {
                    if (doc.Type != "LP_INTRODUCE_GOODS")
                        errors.Add("Document type " + doc.Type + " is not accepted here");
                    else
                    {
                        var products = body["products"] as JArray;
                        if (products == null || products.Count == 0)
                            errors.Add("The document has no products");
                        else
                            foreach (JObject p in products)
                            {
                                string code = (string)p["uit_code"] ?? (string)p["uitu_code"];
                                if (code == null || !_cis.TryGetValue(code, out Cis c))
                                    errors.Add("Code not found: " + code);
                                else if (c.Status != "EMITTED" && c.Status != "APPLIED")
                                    errors.Add("Code " + code + " is " + c.Status);
                                else if (doc.Pg != null && c.Pg != doc.Pg)
                                    errors.Add("Code " + code + " belongs to product group " + c.Pg);
                                else
                                    codes.Add(c);
                            }
                    }
                }
                if (errors.Count == 0)
                {
                    string owner = (string)body["owner_inn"] ?? (string)body["participant_inn"];
                    string producer = (string)body["producer_inn"];
                    foreach (var c in codes)
                    {
                        c.Status = "INTRODUCED";
                        c.OwnerInn = owner;
                        c.ProducerInn = producer;
                        c.IntroducedDate = DateTime.UtcNow;
                    }
                    doc.Status = "CHECKED_OK";
                }
                else
                {
                    doc.Errors = errors;
                    doc.Status = "CHECKED_NOT_OK";
                }
            }
        }

        JObject DocumentBody(string id)
        {
            lock (_sync)
            {
                if (!_documents.TryGetValue(id, out Document d))
                    throw new HttpError(404, new JObject { ["error_message"] = "Document not found: " + id });
                JToken body;
                try { body = JToken.Parse(d.Body); }
                catch (JsonException) { body = d.Body; }
                return new JObject
                {
                    ["number"] = d.Id,
                    ["docDate"] = d.Received.ToString("yyyy-MM-dd'T'HH:mm:ss.fff'Z'"),
                    ["receivedAt"] = (long)(d.Received - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds,
                    ["type"] = d.Type,
                    ["status"] = d.Status,
                    ["body"] = body,
                    ["input"] = false,
                    ["errors"] = new JArray(d.Errors.ToArray())
                };
            }
        }

        // ---------------- helpers ----------------

        static JObject ParseObject(string body)
        {
            try { return JObject.Parse(body); }
            catch (JsonException) { throw new HttpError(400, new JObject { ["error_message"] = "The body is not a JSON object" }); }
        }

        string RandomText(int length)
        {
            var bytes = new byte[length];
            lock (_rng) _rng.GetBytes(bytes);
            var sb = new StringBuilder(length);
            foreach (byte b in bytes)
                sb.Append(SerialChars[b % SerialChars.Length]);
            return sb.ToString();
        }

        // A CMS signature (base64) checked against its signer's certificate: attached (content null) or detached
        // over the content given; null when it does not decode or verify.
        static SignedCms CheckSignature(string base64, byte[] detachedContent)
        {
            try
            {
                var cms = detachedContent == null ? new SignedCms() : new SignedCms(new ContentInfo(detachedContent), true);
                cms.Decode(Convert.FromBase64String(base64));
                cms.CheckSignature(true);
                return cms.SignerInfos.Count == 1 ? cms : null;
            }
            catch (Exception) { return null; }
        }
    }
}
