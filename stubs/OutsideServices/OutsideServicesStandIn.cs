// Local stand-in of the outside servers the business layer calls by address. It stands for:
// - the POS service WonderSoft (WonderSoftServiceUrl): /Token and /ProcessData (PullProducts,
//   PullCustomers, PullSales), answering from the users, products, customers and sales it holds;
// - the customer-data service Xeno (XenoServiceUrl): customer add, order add and v2 order add,
//   keeping what is posted, for the API keys it holds;
// - the finance partner (HigherFinanceDealerServiceUrl, HigherFinanceApiUrl, HigherFinanceMallUrl):
//   the delivery-order (DO) lookup for dealers (its answer encrypted as the partner does), the DO
//   lookup by deal, the document upload, and the mall's dealers, SKU listings and inventory update,
//   answering from the partner keys, DOs, deals, dealers and SKUs it holds;
// - the invoice wallet PRINETRA (ParamWalletServiceUrl): /v1/di/invoice, keeping the invoices posted;
// - the tax service (EInvoiceServiceUrl, EWayServiceUrl): IRN and e-way numbers made from the request;
// - the Norlevan API (NorlevanServiceUrl, NorlevanApi): the sales, sales FC, purchase invoice, GRN,
//   purchase order, work order, consumption and stock transfer pulls, answering from the records and
//   auth keys it holds, for the date range asked;
// - the older version's (GB3) exports that the GB3-to-GB4 imports read by the address they are handed
//   (/gb3/inventory, /gb3/pricelist): {"entries":{"entry":[...]}} of the records it holds.
// - the document store Alfresco (AlfrescoUrl): the sign-in ticket, the upload of a file (nodes/-my-/children,
//   multipart) and the download of a node's content, for the users it holds (alfresco.users) and the documents
//   it holds or is sent (alfresco.nodes: id, name, content).
// It is not those services: an HTTP listener on 127.0.0.1 at the address of the CommonConfig setting
// OutsideServicesStandIn, started by the start program for a run or by a test. It holds no records of
// its own: a test gives them through Give, a run through the JSON files (<kind>.json, an array) of the
// data folder the setting OutsideServicesData names, where it also writes back what is posted to it.
// It refuses what the callers check for: unknown users, tokens and keys, missing fields.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Evrenia.Stubs.OutsideServices
{
    /// <summary>
    /// The stand-in listener. Start it with the address prefix (http://127.0.0.1:port/) and, where a
    /// run keeps its records in files, the data folder; Dispose stops it.
    /// </summary>
    public sealed class OutsideServicesStandIn : IDisposable
    {
        /// <summary>The kinds of records it keeps (the file names of the data folder).</summary>
        public const string WonderSoftUsers = "wondersoft.users", WonderSoftTokens = "wondersoft.tokens",
            WonderSoftProducts = "wondersoft.products", WonderSoftCustomers = "wondersoft.customers", WonderSoftSales = "wondersoft.sales",
            XenoApiKeys = "xeno.apikeys", XenoCustomers = "xeno.customers", XenoOrders = "xeno.orders", XenoV2Orders = "xeno.v2orders",
            FinancePartner = "finance.partner", FinanceDOs = "finance.dos", FinanceDeals = "finance.deals", FinanceDocuments = "finance.documents",
            MallDealers = "mall.dealers", MallSkus = "mall.skus", MallInventory = "mall.inventory",
            WalletKeys = "wallet.keys", WalletInvoices = "wallet.invoices",
            NorlevanKeys = "norlevan.keys", NorlevanSales = "norlevan.sales", NorlevanSalesFC = "norlevan.salesfc",
            NorlevanPurchases = "norlevan.purchases", NorlevanGRNs = "norlevan.grns", NorlevanPOs = "norlevan.pos",
            NorlevanWorkOrders = "norlevan.workorders", NorlevanConsumptions = "norlevan.consumptions", NorlevanStockTransfers = "norlevan.stocktransfers",
            Gb3Inventory = "gb3.inventory", Gb3PriceList = "gb3.pricelist",
            AlfrescoUsers = "alfresco.users", AlfrescoNodes = "alfresco.nodes";

        /// <summary>The Norlevan pulls: the end of the path, the kind it answers from, the list it answers in and the records' date field.</summary>
        static readonly string[][] NorlevanPulls =
        {
            new[] { "Get_SalesTransaction", NorlevanSales, "load_Sales_Transactions", "wo_Date" },
            new[] { "Get_FC_Details", NorlevanSalesFC, "load_FC_Datas", "wo_Date" },
            new[] { "Get_PurchaseTransaction", NorlevanPurchases, "load_Purchase_Transactions", "date" },
            new[] { "Get_GRN_Details", NorlevanGRNs, "load_GRN_Data", "date" },
            new[] { "Get_PO_Details", NorlevanPOs, "load_PO_Data", "date" },
            new[] { "Get_WO_Details", NorlevanWorkOrders, "load_WO_Data", "date" },
            new[] { "Get_Consumption_Details", NorlevanConsumptions, "load_Consumption_Data", "date" },
            new[] { "Get_Stock_Transfer_Details", NorlevanStockTransfers, "load_Stock_Transfer_Data", "date" },
        };

        readonly HttpListener Listener = new HttpListener();
        readonly Dictionary<string, JArray> Store = new Dictionary<string, JArray>(StringComparer.OrdinalIgnoreCase);
        readonly string DataFolder;
        readonly Thread Worker;

        public OutsideServicesStandIn(string Prefix, string DataFolder = null)
        {
            this.DataFolder = string.IsNullOrEmpty(DataFolder) ? null : DataFolder;
            if (this.DataFolder != null && Directory.Exists(this.DataFolder))
            {
                foreach (string File in Directory.GetFiles(this.DataFolder, "*.json"))
                {
                    Store[Path.GetFileNameWithoutExtension(File)] = JArray.Parse(System.IO.File.ReadAllText(File));
                }
            }
            Listener.Prefixes.Add(Prefix.EndsWith("/") ? Prefix : Prefix + "/");
            Listener.Start();
            Worker = new Thread(Serve) { IsBackground = true, Name = "OutsideServicesStandIn" };
            Worker.Start();
        }

        public void Dispose()
        {
            Listener.Close();
        }

        /// <summary>Gives it records of a kind (objects with the field names the service uses).</summary>
        public void Give(string Kind, params object[] Records)
        {
            lock (Store)
            {
                foreach (object Record in Records)
                {
                    Kept(Kind).Add(Record as JObject ?? JObject.FromObject(Record));
                }
            }
        }

        /// <summary>A copy of the records of a kind it holds now (given or posted to it).</summary>
        public JArray Held(string Kind)
        {
            lock (Store)
            {
                return (JArray)Kept(Kind).DeepClone();
            }
        }

        JArray Kept(string Kind)
        {
            JArray Records;
            if (!Store.TryGetValue(Kind, out Records))
            {
                Store[Kind] = Records = new JArray();
            }
            return Records;
        }

        /// <summary>Keeps a record posted to it (in the place of Replaced where given), and writes the kind to the data folder if there is one.</summary>
        void Keep(string Kind, JObject Record, JObject Replaced = null)
        {
            if (Replaced != null)
            {
                Replaced.Replace(Record);
            }
            else
            {
                Kept(Kind).Add(Record);
            }
            if (DataFolder != null)
            {
                Directory.CreateDirectory(DataFolder);
                File.WriteAllText(Path.Combine(DataFolder, Kind + ".json"), Kept(Kind).ToString(Formatting.Indented));
            }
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
                    lock (Store)
                    {
                        Reply = Answer(Context.Request, Body, ref Status);
                    }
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
            JToken Sent = null;
            try
            {
                Sent = Body.Trim().Length == 0 ? null : JToken.Parse(Body);
            }
            catch (JsonReaderException)
            {
            }
            Func<string, bool> At = End => Path.EndsWith(End, StringComparison.OrdinalIgnoreCase);
            if (At("/einvoice") || At("/eway"))
            {
                return TaxNumbers(Path, Request.Url.Query, Body, Sent as JObject ?? new JObject());
            }
            if (At("/Token"))
            {
                return WonderSoftToken(Request, ref Status);
            }
            if (At("/ProcessData"))
            {
                return WonderSoftPull(Request, ref Status);
            }
            if (At("/api/xeno/customers/add") || At("/api/xeno/external/orders/add") || At("/api/xeno/external/v2/orders/add"))
            {
                return Xeno(Path, Request, Sent as JObject, ref Status);
            }
            if (At("/Do_DetailsForDealers.svc/Get_DO_Details_For_Dealers"))
            {
                return FinanceDO(Request, Sent as JObject);
            }
            if (At("/POSReinventDOVSWS/DODetails"))
            {
                return FinanceDeal(Request, ref Status);
            }
            if (At("/POSISDDocsUploadWS/SubmitDocument"))
            {
                return FinanceDocument(Request, Sent as JArray, ref Status);
            }
            if (Path.IndexOf("/dps/web/api/", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                return Mall(Path.Substring(Path.LastIndexOf('/') + 1).ToLowerInvariant(), Request, Body, Sent as JObject, ref Status);
            }
            if (At("/v1/di/invoice"))
            {
                return WalletInvoice(Request, Sent as JObject, ref Status);
            }
            if (At("/gb3/inventory") || At("/gb3/pricelist"))
            {
                return Gb3Export(At("/gb3/inventory") ? Gb3Inventory : Gb3PriceList);
            }
            if (Path.IndexOf("/alfresco/api/-default-/public/", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                return Alfresco(Path, Request, Body, Sent as JObject, ref Status);
            }
            string[] Pull = NorlevanPulls.FirstOrDefault(p => At(p[0]));
            if (Pull != null)
            {
                return Norlevan(Pull, Sent as JObject, ref Status);
            }
            Status = 404;
            return JsonConvert.SerializeObject(new { error = "No service at " + Path + "." });
        }

        #region Document store
        /// <summary>
        /// The ticket of a user is made from the user and password, so a ticket a caller keeps stays good for a
        /// later stand-in that holds the same user.
        /// </summary>
        static string AlfrescoTicket(JToken User)
        {
            return "TICKET_" + Sha256((string)User["userId"] + "\n" + (string)User["password"]).Substring(0, 32);
        }

        string Alfresco(string Path, HttpListenerRequest Request, string Body, JObject Sent, ref int Status)
        {
            if (Path.EndsWith("/authentication/versions/1/tickets", StringComparison.OrdinalIgnoreCase))
            {
                Require(Sent ?? new JObject(), "userId", "password");
                JToken User = Kept(AlfrescoUsers).FirstOrDefault(u => (string)u["userId"] == (string)Sent["userId"] && (string)u["password"] == (string)Sent["password"]);
                if (User == null)
                {
                    Status = 403;
                    return JsonConvert.SerializeObject(new { error = "Unknown user or password." });
                }
                Status = 201;
                return JsonConvert.SerializeObject(new { entry = new { id = AlfrescoTicket(User), userId = (string)User["userId"] } });
            }
            // Only the alf_ticket query parameter is read here, so a caller that sends the ticket
            // Base64-encoded in a Basic Authorization header gets 401, unlike Alfresco, which
            // accepts the ticket either way.
            string Ticket = Request.QueryString["alf_ticket"];
            if (!Kept(AlfrescoUsers).Any(u => AlfrescoTicket(u) == Ticket))
            {
                Status = 401;
                return JsonConvert.SerializeObject(new { error = "Unknown ticket." });
            }
            if (Path.EndsWith("/nodes/-my-/children", StringComparison.OrdinalIgnoreCase) && Request.HttpMethod == "POST")
            {
                Match Boundary = Regex.Match(Request.ContentType ?? "", "boundary=(.+)$");
                Match File = Boundary.Success ? Regex.Match(Body, "--" + Regex.Escape(Boundary.Groups[1].Value)
                    + "\r\nContent-Disposition: form-data; name=\"filedata\"; filename=\"([^\"]*)\"\r\n(?:[^\r\n]+\r\n)*\r\n(.*?)\r\n--" + Regex.Escape(Boundary.Groups[1].Value), RegexOptions.Singleline) : Match.Empty;
                if (!File.Success)
                {
                    throw new ArgumentException("filedata is required.");
                }
                // Each upload is kept as a new node, even when a node of the same name is held
                // already; Alfresco answers 409 for a name that already exists in the folder,
                // unless the upload asks for an automatic rename.
                JObject Node = new JObject { ["id"] = Guid.NewGuid().ToString(), ["name"] = File.Groups[1].Value, ["content"] = File.Groups[2].Value };
                Keep(AlfrescoNodes, Node);
                Status = 201;
                return JsonConvert.SerializeObject(new { entry = new { id = (string)Node["id"], name = (string)Node["name"], isFile = true } });
            }
            Match Content = Regex.Match(Path, "/nodes/([^/]+)/content$", RegexOptions.IgnoreCase);
            JToken Held = Content.Success ? Kept(AlfrescoNodes).FirstOrDefault(n => (string)n["id"] == Uri.UnescapeDataString(Content.Groups[1].Value)) : null;
            if (Held == null)
            {
                Status = 404;
                return JsonConvert.SerializeObject(new { error = "No document at " + Path + "." });
            }
            // The content goes back as the text kept from the upload, and Serve labels it
            // application/json; Alfresco sends the node's own bytes with the node's own MIME type.
            return (string)Held["content"];
        }
        #endregion

        #region Tax service
        string TaxNumbers(string Path, string Query, string Body, JObject Sent)
        {
            string Hash = Sha256(Path + "\n" + Query + "\n" + Body);
            Require(Sent, "DocumentId", "DocumentNumber", "DocumentDate");
            if (Path.EndsWith("/eway", StringComparison.OrdinalIgnoreCase))
            {
                return JsonConvert.SerializeObject(new { DocumentId = (int)Sent["DocumentId"], EwbNo = Digits(Hash, 12), EwbDt = DateTime.Now });
            }
            string Qr = Convert.ToBase64String(Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(new { Doc = (string)Sent["DocumentNumber"], Dt = Sent["DocumentDate"], Val = Sent["TotalValue"], Irn = Hash })));
            return JsonConvert.SerializeObject(new { DocumentId = (int)Sent["DocumentId"], Irn = Hash, AckNo = Digits(Hash, 15), AckDt = DateTime.Now, SignedQRCode = Qr });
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
        #endregion

        #region WonderSoft
        string WonderSoftToken(HttpListenerRequest Request, ref int Status)
        {
            string User = Request.Headers["Username"], Password = Request.Headers["Password"];
            if (!Kept(WonderSoftUsers).Any(u => (string)u["Username"] == User && (string)u["Password"] == Password))
            {
                Status = 401;
                return WonderSoftFailure("Unknown user or wrong password.");
            }
            string Token = Guid.NewGuid().ToString("N");
            Keep(WonderSoftTokens, new JObject { ["Username"] = User, ["Access_Token"] = Token });
            return new JObject { ["Response"] = new JObject { ["Result"] = "SUCCESS", ["Access_Token"] = Token } }.ToString(Formatting.None);
        }

        /// <summary>
        /// A pull: products (Response.Data.Product), customers (Response.Customers.Customer) or sales
        /// (Response.WsTransaction.Sales), of the store and dates (yyyyMMdd) the headers name where
        /// they name any.
        /// </summary>
        string WonderSoftPull(HttpListenerRequest Request, ref int Status)
        {
            string Token = Request.Headers["AUTHORIZATION"] ?? "";
            if (!Kept(WonderSoftTokens).Any(t => (string)t["Access_Token"] == Token))
            {
                Status = 401;
                return WonderSoftFailure("Unknown token; ask /Token first.");
            }
            string Method = Request.Headers["SERVICE_METHODNAME"] ?? "";
            string[] Pull = Method == "PullProducts" ? new[] { WonderSoftProducts, "Data", "Product", "", "ModifiedOn" }
                : Method == "PullCustomers" ? new[] { WonderSoftCustomers, "Customers", "Customer", "AlternateStoreCode", "ModifiedDate" }
                : Method == "PullSales" ? new[] { WonderSoftSales, "WsTransaction", "Sales", "StoreCode", "DocDate" } : null;
            if (Pull == null)
            {
                return WonderSoftFailure("Unknown SERVICE_METHODNAME " + Method + ".");
            }
            string StoreCode = Request.Headers["HEADER_STORECODE"], From = Request.Headers["HEADER_FROMDATE"], To = Request.Headers["HEADER_TODATE"];
            JArray Rows = new JArray(Kept(Pull[0]).Where(r =>
                (string.IsNullOrEmpty(StoreCode) || Pull[3] == "" || r[Pull[3]] == null || (string)r[Pull[3]] == StoreCode)
                && (string.IsNullOrEmpty(From) || DayOf(r[Pull[4]]) == null || string.CompareOrdinal(DayOf(r[Pull[4]]), From) >= 0)
                && (string.IsNullOrEmpty(To) || DayOf(r[Pull[4]]) == null || string.CompareOrdinal(DayOf(r[Pull[4]]), To) <= 0)).Select(r => r.DeepClone()));
            JObject Data = new JObject { ["PageSummary"] = new JObject { ["PageCount"] = "1", ["PageNo"] = "1", ["NodeCount"] = Rows.Count.ToString() }, [Pull[2]] = Rows };
            return new JObject { ["Response"] = new JObject { ["Result"] = "SUCCESS", [Pull[1]] = Data } }.ToString(Formatting.None);
        }

        /// <summary>The day of a date field as yyyyMMdd (its first eight digits), or null.</summary>
        static string DayOf(JToken Value)
        {
            string Digits = Value == null ? "" : new string(((string)Value ?? "").Where(char.IsDigit).ToArray());
            return Digits.Length >= 8 ? Digits.Substring(0, 8) : null;
        }

        static string WonderSoftFailure(string Reason)
        {
            return new JObject { ["Response"] = new JObject { ["Result"] = "FAILURE", ["FailureReason"] = Reason } }.ToString(Formatting.None);
        }
        #endregion

        #region Xeno
        string Xeno(string Path, HttpListenerRequest Request, JObject Sent, ref int Status)
        {
            string ApiKey = Request.QueryString["api_key"] ?? "";
            JObject Key = Kept(XenoApiKeys).OfType<JObject>().FirstOrDefault(k => (string)k["api_key"] == ApiKey);
            if (Key == null)
            {
                Status = 401;
                return JsonConvert.SerializeObject(new { status = false, message = "Unknown api_key.", code = 401 });
            }
            if (Path.EndsWith("/v2/orders/add", StringComparison.OrdinalIgnoreCase))
            {
                JObject Order = Sent?["order_data"] as JObject;
                string Merchant = Request.Headers["X-Merchant-Name"];
                string Missing = Merchant != (string)Key["merchant"] ? "X-Merchant-Name of the key" : Order == null ? "order_data"
                    : string.IsNullOrEmpty((string)Order["bill_number"]) ? "order_data.bill_number"
                    : string.IsNullOrEmpty((string)Order["customer"]?["phone_number"]) && string.IsNullOrEmpty((string)Order["customer"]?["external_customer_id"]) ? "order_data.customer.phone_number" : null;
                if (Missing != null)
                {
                    Status = 400;
                    return JsonConvert.SerializeObject(new { success = false, message = Missing + " is required." });
                }
                int EventId = Kept(XenoV2Orders).Count + 1;
                Keep(XenoV2Orders, new JObject { ["event_id"] = EventId, ["api_key"] = ApiKey, ["order_data"] = Order.DeepClone() });
                return JsonConvert.SerializeObject(new { success = true, message = "Order " + (string)Order["bill_number"] + " added.",
                    data = new { event_id = EventId, merchant_id = (int?)Key["merchant_id"] ?? 0, bill_no = (string)Order["bill_number"],
                        phone = (string)Order["customer"]?["phone_number"], order_date = (string)Order["order_datetime"], txn_status = "SUCCESS" } });
            }
            JArray Details = Sent?["customer_data"]?["customer_details"] as JArray;
            if (Details == null || Details.Count == 0 || Details.Any(d => string.IsNullOrEmpty((string)d["number"])))
            {
                Status = 400;
                return JsonConvert.SerializeObject(new { status = false, message = "customer_data.customer_details with a number is required.", code = 400 });
            }
            if (Path.EndsWith("/customers/add", StringComparison.OrdinalIgnoreCase))
            {
                JObject Customer = (JObject)Details[0];
                JObject Known = Kept(XenoCustomers).OfType<JObject>().FirstOrDefault(c => (string)c["number"] == (string)Customer["number"]);
                int Id = Known != null ? (int)Known["id"] : Kept(XenoCustomers).Count + 1;
                JObject Record = (JObject)Customer.DeepClone();
                Record["id"] = Id;
                Keep(XenoCustomers, Record, Known);
                return JsonConvert.SerializeObject(new { status = true, message = Known != null ? "Customer updated." : "Customer added.", result = "success", code = 200,
                    data = new { id = Id, customer_name = (string)Customer["name"], customer_email = (string)Customer["email_id"], phone = (string)Customer["number"],
                        gender = (string)Customer["gender"], address = (string)Customer["address"], pincode = (string)Customer["pincode"], city = (string)Customer["city"],
                        state = (string)Customer["state"], country = (string)Customer["country"], updated = Known != null } });
            }
            JArray Replies = new JArray();
            foreach (JObject Order in Details.OfType<JObject>())
            {
                bool Known = Kept(XenoOrders).Any(o => (string)o["bill_number"] == (string)Order["bill_number"]);
                if (string.IsNullOrEmpty((string)Order["bill_number"]))
                {
                    Replies.Add(new JObject { ["bill_number"] = "", ["phone"] = Order["number"], ["status"] = 400, ["order_date"] = Order["order_date"], ["message"] = "bill_number is required." });
                    continue;
                }
                if (!Known)
                {
                    Keep(XenoOrders, (JObject)Order.DeepClone());
                }
                Replies.Add(new JObject { ["bill_number"] = Order["bill_number"], ["phone"] = Order["number"], ["status"] = Known ? 409 : 200, ["order_date"] = Order["order_date"],
                    ["message"] = Known ? "Order " + Order["bill_number"] + " exists already." : "Order " + Order["bill_number"] + " added." });
            }
            return Replies.ToString(Formatting.None);
        }
        #endregion

        #region Finance partner
        JObject Partner()
        {
            return Kept(FinancePartner).OfType<JObject>().FirstOrDefault() ?? new JObject();
        }

        static bool Matches(JObject Partner, string Field, string Value)
        {
            return Partner[Field] != null && (string)Partner[Field] == Value;
        }

        /// <summary>
        /// The DO lookup for dealers: the DO fields of the HeaderId, as the JSON of ResponseCode,
        /// ResponseMessage and Do_DetailsFields, encrypted with the partner's key (TripleDES of the
        /// MD5 of the key, ECB, PKCS7, Base64) in Get_Do_Details_For_DealersResult.
        /// </summary>
        string FinanceDO(HttpListenerRequest Request, JObject Sent)
        {
            JObject Keys = Partner();
            JObject Answer;
            if (!Matches(Keys, "Authorization", Request.Headers["Authorization"]) || !Matches(Keys, "SecureKey", (string)Sent?["SecureKey"]))
            {
                Answer = new JObject { ["ResponseCode"] = "-1", ["ResponseMessage"] = "Invalid authorization or secure key.", ["Do_DetailsFields"] = new JArray() };
            }
            else if (string.IsNullOrEmpty((string)Sent["HeaderId"]))
            {
                Answer = new JObject { ["ResponseCode"] = "-2", ["ResponseMessage"] = "HeaderId is required.", ["Do_DetailsFields"] = new JArray() };
            }
            else
            {
                JArray Rows = new JArray(Kept(FinanceDOs).Where(d => (string)d["DO_Number"] == (string)Sent["HeaderId"]).Select(d => d.DeepClone()));
                Answer = new JObject { ["ResponseCode"] = Rows.Count == 0 ? "0" : "1", ["ResponseMessage"] = Rows.Count == 0 ? "No DO " + Sent["HeaderId"] + "." : "Success", ["Do_DetailsFields"] = Rows };
            }
            return new JObject { ["Get_Do_Details_For_DealersResult"] = Encrypt(Answer.ToString(Formatting.None), (string)Keys["EncryptionKey"] ?? "") }.ToString(Formatting.None);
        }

        static string Encrypt(string Text, string Key)
        {
            byte[] Plain = Encoding.UTF8.GetBytes(Text);
            using (MD5 Md5 = MD5.Create())
            using (TripleDES Des = TripleDES.Create())
            {
                Des.Key = Md5.ComputeHash(Encoding.UTF8.GetBytes(Key));
                Des.Mode = CipherMode.ECB;
                Des.Padding = PaddingMode.PKCS7;
                using (ICryptoTransform Transform = Des.CreateEncryptor())
                {
                    return Convert.ToBase64String(Transform.TransformFinalBlock(Plain, 0, Plain.Length));
                }
            }
        }

        /// <summary>The DO of a deal: ResponseCode, ResponseMessage ("success") and DoDetails.</summary>
        string FinanceDeal(HttpListenerRequest Request, ref int Status)
        {
            JObject Keys = Partner();
            if (!Matches(Keys, "SubscriptionKey", Request.Headers["Ocp-Apim-Subscription-Key"]) || !Matches(Keys, "Partner", Request.QueryString["partner"]))
            {
                Status = 401;
                return JsonConvert.SerializeObject(new { statusCode = 401, message = "Access denied: invalid subscription key or partner." });
            }
            string DealId = Request.QueryString["dealId"];
            JToken Deal = Kept(FinanceDeals).FirstOrDefault(d => !string.IsNullOrEmpty(DealId) && (string)d["DealID"] == DealId);
            return new JObject { ["ResponseCode"] = Deal == null ? "404" : "200", ["ResponseMessage"] = Deal == null ? "No DO for deal " + DealId + "." : "success",
                ["DoDetails"] = Deal == null ? null : Deal.DeepClone() }.ToString(Formatting.None);
        }

        /// <summary>
        /// The upload of invoice documents: each needs a DO the partner knows (opportunityName), an
        /// invoice number and date and a file with a body; kept, and answered by status.responseMessage.
        /// </summary>
        string FinanceDocument(HttpListenerRequest Request, JArray Sent, ref int Status)
        {
            if (!Matches(Partner(), "SubscriptionKey", Request.Headers["Ocp-Apim-Subscription-Key"]))
            {
                Status = 401;
                return JsonConvert.SerializeObject(new { statusCode = 401, message = "Access denied: invalid subscription key." });
            }
            string Refused = Sent == null || Sent.Count == 0 ? "a list of documents is required" : null;
            foreach (JObject Document in (Sent ?? new JArray()).OfType<JObject>())
            {
                string Do = (string)Document["opportunityName"];
                Refused = Refused ?? (string.IsNullOrEmpty(Do) ? "opportunityName is required"
                    : !Kept(FinanceDOs).Any(d => (string)d["DO_Number"] == Do) && !Kept(FinanceDeals).Any(d => (string)d["DONumber"] == Do) ? "no DO " + Do
                    : string.IsNullOrEmpty((string)Document["invoiceNumber"]) || string.IsNullOrEmpty((string)Document["invoiceDate"]) ? "invoiceNumber and invoiceDate are required"
                    : !(Document["files"] is JArray Files) || Files.Count == 0 || Files.Any(f => string.IsNullOrEmpty((string)f["body"])) ? "a file with a body is required" : null);
            }
            if (Refused != null)
            {
                return JsonConvert.SerializeObject(new { status = new { responseCode = 400, responseMessage = Refused } });
            }
            foreach (JObject Document in Sent.OfType<JObject>())
            {
                Keep(FinanceDocuments, (JObject)Document.DeepClone());
            }
            return JsonConvert.SerializeObject(new { status = new { responseCode = 200, responseMessage = "success" } });
        }

        /// <summary>
        /// The mall: dealers of a group, SKU listings of a group (active, new or inactive) and the
        /// inventory and price update. A failure says status "false".
        /// </summary>
        string Mall(string Api, HttpListenerRequest Request, string Body, JObject Sent, ref int Status)
        {
            JObject Keys = Partner();
            if (!Matches(Keys, "AccessKeyId", Request.Headers["Acceskeyid"]) || !Matches(Keys, "MarketPlaceId", Request.Headers["MarketPlaceId"])
                || !Matches(Keys, "SecretAccessKey", Request.Headers["SecretAccessKey"]))
            {
                Status = 401;
                return JsonConvert.SerializeObject(new { status = "false", message = "Invalid access keys." });
            }
            if (Api == "getdealersagainstgroup")
            {
                string Group = (string)Sent?["dealer_grpid"];
                if (string.IsNullOrEmpty(Group))
                {
                    return JsonConvert.SerializeObject(new { status = "false", message = "dealer_grpid is required." });
                }
                JArray Dealers = new JArray(Kept(MallDealers).Where(d => (string)d["dealer_grpid"] == Group).Select(d => new JObject
                    { ["SUPPLIERID"] = d["SUPPLIERID"], ["SUPPLIERDESC"] = d["SUPPLIERDESC"], ["CITYID"] = d["CITYID"], ["ADDRESS"] = d["ADDRESS"] }));
                return new JObject { ["status"] = "success", ["message"] = Dealers.Count + " dealers", ["data"] = new JObject { ["Parent_child"] = Dealers } }.ToString(Formatting.None);
            }
            if (Api == "getskudetails" || Api == "getnewlistingskudetails" || Api == "getinactiveskudetails")
            {
                // The new-listing request wraps its fields in "data { ... }", which is no JSON: the
                // group is read from the text.
                Match Group = Regex.Match(Body, "\"groupcode\"\\s*:\\s*\"?([^\",\\s}]+)");
                if (!Group.Success)
                {
                    return JsonConvert.SerializeObject(new { status = "false", message = "groupcode is required." });
                }
                string Listing = Api == "getskudetails" ? "active" : Api == "getnewlistingskudetails" ? "new" : "inactive";
                JArray Skus = new JArray(Kept(MallSkus).Where(s => (string)s["groupcode"] == Group.Groups[1].Value && (string)s["listing"] == Listing).Select(s => new JObject
                    { ["sku"] = s["sku"], ["model_id"] = s["model_id"], ["SKU_ID"] = s["SKU_ID"], ["MOP"] = s["MOP"], ["MRP"] = s["MRP"],
                      ["asset_category"] = s["asset_category"], ["EAN"] = s["EAN"], ["Dealers_SDM_Pass"] = s["Dealers_SDM_Pass"] }));
                return new JObject { ["status"] = "success", ["message"] = Skus.Count + " SKUs", ["data"] = Skus,
                    ["page_detail"] = new JObject { ["total"] = Skus.Count.ToString(), ["pages"] = "1" } }.ToString(Formatting.None);
            }
            if (Api == "updateinventorypricestatus")
            {
                string Group = (string)Sent?["dealer_grpid"], Seller = (string)Sent?["seller_id"];
                JArray Lines = Sent?["data"] as JArray;
                if (string.IsNullOrEmpty(Group) || string.IsNullOrEmpty(Seller) || Lines == null || Lines.Count == 0)
                {
                    return JsonConvert.SerializeObject(new { status = "failure", message = "dealer_grpid, seller_id and data are required." });
                }
                JArray Results = new JArray();
                foreach (JObject Line in Lines.OfType<JObject>())
                {
                    bool Listed = Kept(MallSkus).Any(s => (string)s["groupcode"] == Group && (string)s["sku"] == (string)Line["sku"]);
                    if (Listed)
                    {
                        foreach (JToken Old in Kept(MallInventory).Where(i => (string)i["seller_id"] == Seller && (string)i["sku"] == (string)Line["sku"]).ToList())
                        {
                            Old.Remove();
                        }
                        JObject Record = (JObject)Line.DeepClone();
                        Record["dealer_grpid"] = Group;
                        Record["seller_id"] = Seller;
                        Keep(MallInventory, Record);
                    }
                    Results.Add(new JObject { ["seller_id"] = Seller, ["sku"] = Line["sku"], ["status_code"] = Listed ? "200" : "404",
                        ["status_msg"] = Listed ? "Inventory updated" : "SKU not listed for the group", ["stock_value"] = (string)Line["stock_value"],
                        ["price_value"] = (string)Line["price_value"], ["status_value"] = (string)Line["status"], ["logistics_fee"] = Line["logistics_fee"],
                        ["delivery_fee"] = Line["delivery_fee"], ["logistics_by"] = Line["logistics_by"] });
                }
                return new JObject { ["status"] = "success", ["message"] = Results.Count + " lines", ["data"] = Results }.ToString(Formatting.None);
            }
            Status = 404;
            return JsonConvert.SerializeObject(new { status = "false", message = "No mall API " + Api + "." });
        }
        #endregion

        #region Norlevan
        /// <summary>
        /// A Norlevan pull: the records of the kind whose date (yyyy-MM-dd or any date text) lies in
        /// FromDate..ToDate, for an authKey it holds; "result" is "true" with the list, "false" when
        /// none lies in the range.
        /// </summary>
        string Norlevan(string[] Pull, JObject Sent, ref int Status)
        {
            string AuthKey = (string)Sent?["authKey"] ?? "";
            if (!Kept(NorlevanKeys).Any(k => (string)k["authKey"] == AuthKey))
            {
                Status = 401;
                return new JObject { ["result"] = "false", ["message"] = "Unknown authKey.", [Pull[2]] = new JArray() }.ToString(Formatting.None);
            }
            DateTime From, To;
            if (!DateTime.TryParse((string)Sent["FromDate"], out From) || !DateTime.TryParse((string)Sent["ToDate"], out To))
            {
                Status = 400;
                return new JObject { ["result"] = "false", ["message"] = "FromDate and ToDate are required.", [Pull[2]] = new JArray() }.ToString(Formatting.None);
            }
            JArray Rows = new JArray(Kept(Pull[1]).Where(r =>
            {
                DateTime Day;
                return DateTime.TryParse((string)r[Pull[3]], out Day) && Day.Date >= From.Date && Day.Date <= To.Date;
            }).Select(r => r.DeepClone()));
            return new JObject { ["result"] = Rows.Count > 0 ? "true" : "false", [Pull[2]] = Rows }.ToString(Formatting.None);
        }
        #endregion

        #region GB3 exports
        /// <summary>An export of the older version: its entries, or {"entries":{}} when it holds none.</summary>
        string Gb3Export(string Kind)
        {
            JArray Rows = new JArray(Kept(Kind).Select(r => r.DeepClone()));
            return new JObject { ["entries"] = Rows.Count == 0 ? new JObject() : new JObject { ["entry"] = Rows } }.ToString(Formatting.None);
        }
        #endregion

        #region PRINETRA wallet
        /// <summary>
        /// An invoice posted to the wallet: kept with a new txnID ("True"); one of an order number it
        /// holds already is answered "False" with the earlier txnID.
        /// </summary>
        string WalletInvoice(HttpListenerRequest Request, JObject Sent, ref int Status)
        {
            if (!Kept(WalletKeys).Any(k => (string)k["appkey"] == Request.Headers["appkey"] && (string)k["token"] == Request.Headers["token"] && (string)k["paramid"] == Request.Headers["paramid"]))
            {
                Status = 401;
                return JsonConvert.SerializeObject(new { status = "False", message = "Unknown appkey, token or paramid." });
            }
            string Buyer = (string)Sent?["Buyer"]?["C_InternalID"], Order = (string)Sent?["DocDetails"]?["D_OrderNumber"];
            if (string.IsNullOrEmpty(Buyer) || string.IsNullOrEmpty(Order))
            {
                Status = 400;
                return JsonConvert.SerializeObject(new { status = "False", message = "Buyer.C_InternalID and DocDetails.D_OrderNumber are required." });
            }
            JToken Earlier = Kept(WalletInvoices).FirstOrDefault(i => (string)i["invoice"]["Buyer"]["C_InternalID"] == Buyer && (string)i["invoice"]["DocDetails"]["D_OrderNumber"] == Order);
            if (Earlier != null)
            {
                return JsonConvert.SerializeObject(new { status = "False", message = "Invoice " + Order + " was received already.", txnID = (string)Earlier["txnID"] });
            }
            string TxnId = "TXN" + (Kept(WalletInvoices).Count + 1).ToString("D6");
            Keep(WalletInvoices, new JObject { ["txnID"] = TxnId, ["invoice"] = Sent.DeepClone() });
            return JsonConvert.SerializeObject(new { status = "True", message = "Invoice " + Order + " received.", txnID = TxnId });
        }
        #endregion
    }
}
