// Local stand-in of the outside servers the business layer calls by address: the tax service
// (e-invoice, e-way bill; EInvoiceServiceUrl, EWayServiceUrl), the POS service (WonderSoft;
// WonderSoftServiceUrl), the customer-data service (Xeno; XenoServiceUrl), the invoice wallet
// (ParamWalletServiceUrl) and the finance partner (HigherFinance*Url). It is not those services:
// an HTTP listener on 127.0.0.1, started by a test or by the start program on the address of the
// CommonConfig setting OutsideServicesStandIn, that answers each request from what the request
// carries (numbers and tokens are hashes of it), so runs and tests need no outside network.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Evrenia.Stubs.OutsideServices
{
    /// <summary>
    /// The stand-in listener. Start it with the address prefix (http://127.0.0.1:port/); Dispose
    /// stops it.
    /// </summary>
    public sealed class OutsideServicesStandIn : IDisposable
    {
        readonly HttpListener Listener = new HttpListener();
        readonly HashSet<string> Tokens = new HashSet<string>();
        readonly Thread Worker;

        public OutsideServicesStandIn(string Prefix)
        {
            Listener.Prefixes.Add(Prefix.EndsWith("/") ? Prefix : Prefix + "/");
            Listener.Start();
            Worker = new Thread(Serve) { IsBackground = true, Name = "OutsideServicesStandIn" };
            Worker.Start();
        }

        public void Dispose()
        {
            Listener.Close();
        }

        void Serve()
        {
            while (Listener.IsListening)
            {
                HttpListenerContext Context;
                try
                {
                    Context = Listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                int Status = 200;
                string Reply;
                try
                {
                    string Body = new StreamReader(Context.Request.InputStream, Encoding.UTF8).ReadToEnd();
                    Reply = Answer(Context.Request, Body, ref Status);
                }
                catch (Exception Ex)
                {
                    Status = 400;
                    Reply = JsonConvert.SerializeObject(new { error = Ex.Message });
                }
                byte[] Bytes = Encoding.UTF8.GetBytes(Reply);
                Context.Response.StatusCode = Status;
                Context.Response.ContentType = "application/json";
                Context.Response.OutputStream.Write(Bytes, 0, Bytes.Length);
                Context.Response.Close();
            }
        }

        /// <summary>The answer to one request, by the end of its path.</summary>
        string Answer(HttpListenerRequest Request, string Body, ref int Status)
        {
            string Path = Request.Url.AbsolutePath.TrimEnd('/');
            string Hash = Sha256(Path + "\n" + Request.Url.Query + "\n" + Body);
            JObject Sent = Body.TrimStart().StartsWith("{") ? JObject.Parse(Body) : new JObject();
            if (Path.EndsWith("/einvoice", StringComparison.OrdinalIgnoreCase))
            {
                Require(Sent, "DocumentId", "DocumentNumber", "DocumentDate");
                string Qr = Convert.ToBase64String(Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(new { Doc = (string)Sent["DocumentNumber"], Dt = Sent["DocumentDate"], Val = Sent["TotalValue"], Irn = Hash })));
                return JsonConvert.SerializeObject(new { DocumentId = (int)Sent["DocumentId"], Irn = Hash, AckNo = Digits(Hash, 15), AckDt = DateTime.Now, SignedQRCode = Qr });
            }
            if (Path.EndsWith("/eway", StringComparison.OrdinalIgnoreCase))
            {
                Require(Sent, "DocumentId", "DocumentNumber", "DocumentDate");
                return JsonConvert.SerializeObject(new { DocumentId = (int)Sent["DocumentId"], EwbNo = Digits(Hash, 12), EwbDt = DateTime.Now });
            }
            if (Path.EndsWith("/Token", StringComparison.OrdinalIgnoreCase))
            {
                string User = Request.Headers["Username"], Password = Request.Headers["Password"];
                if (string.IsNullOrEmpty(User) || string.IsNullOrEmpty(Password))
                {
                    Status = 401;
                    return JsonConvert.SerializeObject(new { Response = new { Result = "FAILURE", FailureReason = "Username and Password headers are required." } });
                }
                string Token = Sha256(User + ":" + Password + ":" + Guid.NewGuid());
                lock (Tokens) { Tokens.Add(Token); }
                return JsonConvert.SerializeObject(new { Response = new { Result = "SUCCESS", Access_Token = Token } });
            }
            if (Path.EndsWith("/ProcessData", StringComparison.OrdinalIgnoreCase))
            {
                string Token = Request.Headers["AUTHORIZATION"] ?? "";
                bool Known;
                lock (Tokens) { Known = Tokens.Contains(Token); }
                if (!Known)
                {
                    Status = 401;
                    return JsonConvert.SerializeObject(new { Response = new { Result = "FAILURE", FailureReason = "Unknown token; ask /Token first." } });
                }
                // This POS holds no records of its own: a pull answers the store and dates asked,
                // with no rows.
                string Method = Request.Headers["SERVICE_METHODNAME"] ?? "";
                JObject Data = new JObject { ["PageSummary"] = new JObject { ["PageCount"] = "1", ["PageNo"] = "1", ["NodeCount"] = "0" },
                    ["StoreCode"] = Request.Headers["HEADER_STORECODE"], ["FromDate"] = Request.Headers["HEADER_FROMDATE"], ["ToDate"] = Request.Headers["HEADER_TODATE"] };
                Data[Method == "PullSales" ? "Sales" : Method.Replace("Pull", "").TrimEnd('s')] = new JArray();
                return new JObject { ["Response"] = new JObject { ["Result"] = "SUCCESS", ["Method"] = Method, ["Data"] = Data } }.ToString(Formatting.None);
            }
            if (Path.EndsWith("/customers/add", StringComparison.OrdinalIgnoreCase))
            {
                return JsonConvert.SerializeObject(new { id = Digits(Hash, 10), message = "customer " + (Sent["name"] ?? Sent["phone"]) + " added" });
            }
            if (Path.EndsWith("/orders/add", StringComparison.OrdinalIgnoreCase))
            {
                return JsonConvert.SerializeObject(new[] { new { id = Digits(Hash, 10), message = "order " + (Sent["order_id"] ?? Sent["orderId"] ?? Digits(Hash, 10)) + " added" } });
            }
            if (Path.EndsWith("/v1/di/invoice", StringComparison.OrdinalIgnoreCase))
            {
                return JsonConvert.SerializeObject(new { status = "success", txnID = "0x" + Hash, message = "invoice received" });
            }
            // Any other path (the finance partner): what was sent, with the query values, back.
            foreach (string Key in Request.QueryString.AllKeys.Where(k => k != null))
            {
                Sent[Key] = Request.QueryString[Key];
            }
            Sent["status"] = "true";
            return Sent.ToString(Formatting.None);
        }

        static void Require(JObject Sent, params string[] Names)
        {
            foreach (string Name in Names.Where(n => Sent[n] == null || Sent[n].Type == JTokenType.Null))
            {
                throw new ArgumentException(Name + " is required.");
            }
        }

        static string Sha256(string Text)
        {
            using (SHA256 Sha = SHA256.Create())
            {
                return string.Concat(Sha.ComputeHash(Encoding.UTF8.GetBytes(Text)).Select(b => b.ToString("x2")));
            }
        }

        static string Digits(string Hash, int Count)
        {
            return string.Concat(Hash.Select(c => (Convert.ToInt32(c.ToString(), 16) % 10).ToString())).Substring(0, Count);
        }
    }
}
