/*
 * Calls a JSON-over-HTTP trading service and maps its replies onto typed objects. Each public
 * method builds a request object and wraps it in an InternalRequest with the key and secret from
 * the shared Config. SendRequest serializes that wrapper with Json.NET, POSTs it to the Config URL
 * plus an endpoint name, and returns the raw response text. Most methods then deserialize that one
 * text twice, into the endpoint's response type and into ErrorResponse, and return both through
 * out parameters. The list endpoints and Fetchsymbol instead check whether the text starts with
 * "{" to decide which of the two to build. The nested Request subclasses fix the outgoing JSON
 * keys, and the nested response classes fix which incoming keys are kept.
 */
using System;
using System.Text;
using System.Net;

using Newtonsoft.Json;
using System.IO;

namespace Galremex
{
    /// <summary>
    /// The only per-instance state is the Config reference. Every call builds a fresh
    /// HttpWebRequest and blocks until the whole response body has been read. Exceptions from the
    /// network or from Json.NET are not caught here, so they reach the caller and the out
    /// parameters are not assigned.
    /// </summary>
    public class API
    {
        /// <summary>
        /// Sent as the User-Agent header on every request made through SendRequest.
        /// </summary>
        const string UserAgent = "Galremex Wrapper 1.0";

        /// <summary>
        /// Read on every call: GetURL for the address in SendRequest, and Key and Secret in each
        /// public method when it fills the request envelope.
        /// </summary>
        private Config config;

        /// <summary>
        /// The argument is not checked. A null config only fails later, with a
        /// NullReferenceException, the first time a public method reads config.Key.
        /// </summary>
        public API(Config config)
        {
            this.config = config;
        }

        /// <summary>
        /// Reads the whole response body as one string. The StreamReader is built without an
        /// encoding, so it follows a byte-order mark if there is one and otherwise decodes as
        /// UTF-8. Because SendRequest turns on automatic decompression, the stream here is already
        /// inflated when the server used gzip or deflate. An empty body gives back the empty
        /// string.
        /// </summary>
        private static string GetContent(HttpWebResponse response)
        {
            string content = "";
            // The using blocks dispose the stream and reader even if ReadToEnd throws partway
            // through a body.
            using (Stream stream = response.GetResponseStream())
            {
                using (StreamReader sr = new StreamReader(stream))
                {
                    content = sr.ReadToEnd();
                    sr.Close();
                }
                stream.Close();
            }

            return content;
        }

        /// <summary>
        /// Turns the envelope into JSON, POSTs it to the endpoint named by verb, and returns the
        /// raw body with no check of its content. Every endpoint goes through here, reads and
        /// writes alike, so all of them use POST with a JSON body. HttpWebRequest throws
        /// WebException for transport failures and for error HTTP statuses, and nothing here
        /// catches it.
        /// </summary>
        private string SendRequest(InternalRequest internalRequest, string verb)
        {
            // The serializer uses default settings, so request properties left null are written as
            // explicit JSON nulls rather than left out. Keys are the C# property names spelled
            // exactly as declared.
            var serializer = new JsonSerializer();
            var sb = new StringBuilder();
            using (var sw = new StringWriter(sb))
            using (JsonWriter writer = new JsonTextWriter(sw))
            {
                // Json.NET writes the properties of the runtime type held in data, not of the
                // empty Request base. For example, wrapping new GetQuoteRequest("E", "S") gives
                // {"api_key":…,"api_secret":…,"data":{"Exchange":"E","Symbol":"S"}}.
                serializer.Serialize(writer, internalRequest);
            }

            HttpWebRequest webRequest;
            // The endpoint name is appended to the base URL by plain concatenation. When GetURL
            // ends in a slash, the verb becomes a new last path segment. Without that slash, the
            // verb is glued onto the last segment, such as "api" plus "PlaceOrder" becoming
            // "apiPlaceOrder".
            webRequest = (HttpWebRequest)WebRequest.Create(config.GetURL() + verb);
            // Makes the request advertise gzip and deflate, and have the response stream decoded
            // before GetContent reads it, so callers always see plain JSON text.
            webRequest.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
            // Sends the body together with the headers instead of waiting for a 100 Continue
            // reply. The ServicePoint is shared by requests to the same host, so this setting also
            // applies to them.
            webRequest.ServicePoint.Expect100Continue = false;
            // A redirect reply is not followed. Whatever body comes with it is what gets read and
            // handed to the JSON parsing in the caller.
            webRequest.AllowAutoRedirect = false;
            webRequest.UserAgent = UserAgent;
            webRequest.Headers.Add("Upgrade-Insecure-Requests", "1");
            webRequest.Headers.Add("Accept-Language", "en-US,en;q=0.9");
            // Accept and ContentType both declare JSON, to match the serialized body and the
            // JsonConvert parsing of the reply.
            webRequest.Accept = "application/json";
            webRequest.ContentType = "application/json";
            webRequest.Method = "POST";


            // Obtaining the request stream starts sending the request, and headers cannot be
            // changed after that point. All header and method settings therefore have to come
            // before this line.
            using (var stm = webRequest.GetRequestStream())
            {
                // UTF-8, the JSON default, so non-ASCII text in a symbol, strategy name or comment
                // reaches the server as written. Content-Length is taken from this byte count.
                byte[] data = Encoding.UTF8.GetBytes(sb.ToString());
                stm.Write(data, 0, data.Length);
                stm.Close();
            }

            // Disposing the response releases the underlying connection. Without the using,
            // repeated calls could run out of connections to the same host.
            using (var res = (HttpWebResponse)webRequest.GetResponse())
            {
                return GetContent(res);
            }
        }

        /// <summary>
        /// Shows the pattern most single-result methods follow. The same response text is parsed
        /// twice. On success, error_info comes back with status and response left null, because
        /// Json.NET ignores keys it has no member for. On an error object, result comes back with
        /// its fields null, except stat or Emsg if the server sends those. An empty body gives null
        /// for both. A body that is a JSON array makes the first parse throw.
        /// </summary>
        public void PlaceOrder(PlaceOrderRequest request, out ErrorResponse error_info, out PlaceOrderResponse result)
        {
            var internalRequest = new InternalRequest();
            // The credentials travel inside the JSON body of every request, in api_key and
            // api_secret, not in headers.
            internalRequest.api_key = config.Key;
            internalRequest.api_secret = config.Secret;
            internalRequest.data = request;

            // The verb is the literal path segment sent to the server, so its spelling and case
            // must match the endpoint exactly.
            var response = SendRequest(internalRequest, "PlaceOrder");
            result = JsonConvert.DeserializeObject<PlaceOrderResponse>(response);
            error_info = JsonConvert.DeserializeObject<ErrorResponse>(response);
        }

        /// <summary>
        /// Overloads the name PlaceMultiBOOrder. Passing a PlaceMultiOrderRequest picks this
        /// version, which posts to "PlaceMultiOrder" and returns a PlaceMultiOrderResponse. Passing
        /// a PlaceMultiBOOrderRequest picks the other version and a different endpoint, so the
        /// compile-time type of the argument decides which endpoint is called.
        /// </summary>
        public void PlaceMultiBOOrder(PlaceMultiOrderRequest request, out ErrorResponse error_info, out PlaceMultiOrderResponse result)
        {
            var internalRequest = new InternalRequest();
            internalRequest.api_key = config.Key;
            internalRequest.api_secret = config.Secret;
            internalRequest.data = request;

            var response = SendRequest(internalRequest, "PlaceMultiOrder");
            result = JsonConvert.DeserializeObject<PlaceMultiOrderResponse>(response);
            error_info = JsonConvert.DeserializeObject<ErrorResponse>(response);
        }


        /// <summary>
        /// Sends one order of the kind built by PlaceBOOrderRequest, which names the instrument by
        /// TokenNo rather than by trading symbol. The result carries nestOrderNumber, not NOrdNo.
        /// </summary>
        public void PlaceBOOrder(PlaceBOOrderRequest request, out ErrorResponse error_info, out PlaceBOOrderResponse result)
        {
            var internalRequest = new InternalRequest();
            internalRequest.api_key = config.Key;
            internalRequest.api_secret = config.Secret;
            internalRequest.data = request;

            var response = SendRequest(internalRequest, "PlaceBOOrder");
            result = JsonConvert.DeserializeObject<PlaceBOOrderResponse>(response);
            error_info = JsonConvert.DeserializeObject<ErrorResponse>(response);
        }

        /// <summary>
        /// Posts an array of BOOrderData under data.orders to "PlaceMultiBOOrder". The server's
        /// reply is parsed as a single object, so a reply that is a JSON array would make the first
        /// parse throw.
        /// </summary>
        public void PlaceMultiBOOrder(PlaceMultiBOOrderRequest request, out ErrorResponse error_info, out PlaceMultiBOOrderResponse result)
        {
            var internalRequest = new InternalRequest();
            internalRequest.api_key = config.Key;
            internalRequest.api_secret = config.Secret;
            internalRequest.data = request;

            var response = SendRequest(internalRequest, "PlaceMultiBOOrder");
            result = JsonConvert.DeserializeObject<PlaceMultiBOOrderResponse>(response);
            error_info = JsonConvert.DeserializeObject<ErrorResponse>(response);
        }

        /// <summary>
        /// Posts to "PlaceFOOptionsOrder". The request names the contract through spot symbol,
        /// expiry date, option type, strike interval and offset instead of a trading symbol, and
        /// the result carries NOrdNo.
        /// </summary>
        public void PlaceFOOptionsOrder(PlaceFOOptionsOrderRequest request, out ErrorResponse error_info, out PlaceFOOptionsOrderResponse result)
        {
            var internalRequest = new InternalRequest();
            internalRequest.api_key = config.Key;
            internalRequest.api_secret = config.Secret;
            internalRequest.data = request;

            var response = SendRequest(internalRequest, "PlaceFOOptionsOrder");
            result = JsonConvert.DeserializeObject<PlaceFOOptionsOrderResponse>(response);
            error_info = JsonConvert.DeserializeObject<ErrorResponse>(response);
        }
        /// <summary>
        /// Both ExitBOOrderResponse and ErrorResponse are filled from the one body. Only stat and
        /// Emsg exist on the result side.
        /// </summary>
        public void ExitBOOrder(ExitBOOrderRequest request, out ErrorResponse error_info, out ExitBOOrderResponse result)
        {
            var internalRequest = new InternalRequest();
            internalRequest.api_key = config.Key;
            internalRequest.api_secret = config.Secret;
            internalRequest.data = request;

            var response = SendRequest(internalRequest, "ExitBOOrder");
            result = JsonConvert.DeserializeObject<ExitBOOrderResponse>(response);
            error_info = JsonConvert.DeserializeObject<ErrorResponse>(response);
        }

        /// <summary>
        /// Same two-parse flow as ExitBOOrder, but the request identifies the order by NestOrd and
        /// s_prdt_ali.
        /// </summary>
        public void ExitCOOrder(ExitCOOrderRequest request, out ErrorResponse error_info, out ExitCOOrderResponse result)
        {
            var internalRequest = new InternalRequest();
            internalRequest.api_key = config.Key;
            internalRequest.api_secret = config.Secret;
            internalRequest.data = request;

            var response = SendRequest(internalRequest, "ExitCOOrder");
            result = JsonConvert.DeserializeObject<ExitCOOrderResponse>(response);
            error_info = JsonConvert.DeserializeObject<ErrorResponse>(response);
        }

        /// <summary>
        /// The order to change is named by Nstordno in the request. The result's NOrdNo holds the
        /// number the server sends back.
        /// </summary>
        public void ModifyOrder(ModifyOrderRequest request, out ErrorResponse error_info, out ModifyOrderResponse result)
        {
            var internalRequest = new InternalRequest();
            internalRequest.api_key = config.Key;
            internalRequest.api_secret = config.Secret;
            internalRequest.data = request;

            var response = SendRequest(internalRequest, "ModifyOrder");
            result = JsonConvert.DeserializeObject<ModifyOrderResponse>(response);
            error_info = JsonConvert.DeserializeObject<ErrorResponse>(response);
        }

        /// <summary>
        /// Fills CancelOrderResponse's Result, stat and Emsg and the error fields from one body. A
        /// reply that is neither an object nor empty would make the first parse throw.
        /// </summary>
        public void CancelOrder(CancelOrderRequest request, out ErrorResponse error_info, out CancelOrderResponse result)
        {
            var internalRequest = new InternalRequest();
            internalRequest.api_key = config.Key;
            internalRequest.api_secret = config.Secret;
            internalRequest.data = request;

            var response = SendRequest(internalRequest, "CancelOrder");
            result = JsonConvert.DeserializeObject<CancelOrderResponse>(response);
            error_info = JsonConvert.DeserializeObject<ErrorResponse>(response);
        }

        /// <summary>
        /// The success body is a JSON array, which cannot be parsed as ErrorResponse, so the first
        /// character decides the path. For example, "[{…},{…}]" gives a two-element result and an
        /// ErrorResponse whose fields are all null. "{…}" gives a null result and a parsed
        /// ErrorResponse. "[]" gives an empty array.
        /// </summary>
        public void OrderBook(OrderBookRequest request, out ErrorResponse error_info, out OrderBookResponse[] result)
        {
            var internalRequest = new InternalRequest();
            internalRequest.api_key = config.Key;
            internalRequest.api_secret = config.Secret;
            internalRequest.data = request;

            var response = SendRequest(internalRequest, "OrderBook");

            // The same StartsWith test is repeated on the next line, and the two must stay in
            // step. A body with leading whitespace before "{" fails the test and is parsed as an
            // array, which throws.
            result = response.StartsWith("{") ? null : JsonConvert.DeserializeObject<OrderBookResponse[]>(response);
            if(response.StartsWith("{"))
                error_info = JsonConvert.DeserializeObject<ErrorResponse>(response);
            else
                error_info = new ErrorResponse();
        }

        /// <summary>
        /// Uses the same first-character split as OrderBook. On success, result holds one
        /// TradeBookResponse per row sent back.
        /// </summary>
        public void TradeBook(TradeBookRequest request, out ErrorResponse error_info, out TradeBookResponse[] result)
        {
            var internalRequest = new InternalRequest();
            internalRequest.api_key = config.Key;
            internalRequest.api_secret = config.Secret;
            internalRequest.data = request;

            var response = SendRequest(internalRequest, "TradeBook");

            // An empty body passes the test, and Json.NET returns null for it, so result is null
            // and error_info is empty in that case.
            result = response.StartsWith("{") ? null : JsonConvert.DeserializeObject<TradeBookResponse[]>(response);
            if (response.StartsWith("{"))
                error_info = JsonConvert.DeserializeObject<ErrorResponse>(response);
            else
                error_info = new ErrorResponse();
        }

        /// <summary>
        /// Uses the same split as OrderBook. The request's type field is passed through to the
        /// server unchanged.
        /// </summary>
        public void PositionBook(PositionBookRequest request, out ErrorResponse error_info, out PositionBookResponse[] result)
        {
            var internalRequest = new InternalRequest();
            internalRequest.api_key = config.Key;
            internalRequest.api_secret = config.Secret;
            internalRequest.data = request;

            var response = SendRequest(internalRequest, "PositionBook");

            result = response.StartsWith("{") ? null : JsonConvert.DeserializeObject<PositionBookResponse[]>(response);
            if (response.StartsWith("{"))
                error_info = JsonConvert.DeserializeObject<ErrorResponse>(response);
            else
                error_info = new ErrorResponse();
        }

        /// <summary>
        /// Posts to "SquareOffPosition" and fills the result's Result, Emsg and stat.
        /// </summary>
        public void SquareOffPosition(SquareOffPositionRequest request, out ErrorResponse error_info, out SquareOffPositionResponse result)
        {
            var internalRequest = new InternalRequest();
            internalRequest.api_key = config.Key;
            internalRequest.api_secret = config.Secret;
            internalRequest.data = request;

            var response = SendRequest(internalRequest, "SquareOffPosition");
            result = JsonConvert.DeserializeObject<SquareOffPositionResponse>(response);
            error_info = JsonConvert.DeserializeObject<ErrorResponse>(response);
        }

        /// <summary>
        /// Takes a request with the same nine fields as SquareOffPositionRequest, but posts to
        /// "PartialPositionconvertion". The spelling of that verb must stay as it is.
        /// </summary>
        public void PartialPositionconvertion(PartialPositionconvertionRequest request, out ErrorResponse error_info, out PartialPositionconvertionResponse result)
        {
            var internalRequest = new InternalRequest();
            internalRequest.api_key = config.Key;
            internalRequest.api_secret = config.Secret;
            internalRequest.data = request;

            var response = SendRequest(internalRequest, "PartialPositionconvertion");
            result = JsonConvert.DeserializeObject<PartialPositionconvertionResponse>(response);
            error_info = JsonConvert.DeserializeObject<ErrorResponse>(response);
        }

        /// <summary>
        /// Posts Exchange, Symbol and Transtype. The reply's Ltp, Coverprc and TriggerPriceRange
        /// come back as strings for the caller to parse.
        /// </summary>
        public void LTPCoverpercentage(LTPCoverpercentageRequest request, out ErrorResponse error_info, out LTPCoverpercentageResponse result)
        {
            var internalRequest = new InternalRequest();
            internalRequest.api_key = config.Key;
            internalRequest.api_secret = config.Secret;
            internalRequest.data = request;

            var response = SendRequest(internalRequest, "LTPCoverpercentage");
            result = JsonConvert.DeserializeObject<LTPCoverpercentageResponse>(response);
            error_info = JsonConvert.DeserializeObject<ErrorResponse>(response);
        }

        /// <summary>
        /// Takes a bare search string and builds the request itself. Of all the matches the server
        /// returns, only the first is kept. For example, "[{A},{B}]" gives A, while "[]" or an
        /// error object leaves result as a new FetchsymbolResponse whose fields are all null, never
        /// null itself.
        /// </summary>
        public void Fetchsymbol(string symbol, out ErrorResponse error_info, out FetchsymbolResponse result)
        {
            var request = new FetchsymbolRequest(symbol);
            var internalRequest = new InternalRequest();
            internalRequest.api_key = config.Key;
            internalRequest.api_secret = config.Secret;
            internalRequest.data = request;

            // The endpoint name here is all lower case, unlike most others in the class.
            var response = SendRequest(internalRequest, "fetchsymbol");
            // Set before parsing so that every path below leaves result non-null.
            result = new FetchsymbolResponse();
            // matches is null both for an error object and for an empty body.
            var matches = response.StartsWith("{") ? null : JsonConvert.DeserializeObject<FetchsymbolResponse[]>(response);
            if(matches != null)
            {
                // Checks for an empty array so that indexing at zero cannot throw when the server
                // finds nothing.
                if(matches.Length != 0)
                    result = matches[0];
            }
            

            // Decides which object to fill from the same first-character test used for matches, so
            // a parsed error and a non-empty result cannot occur together.
            if (response.StartsWith("{"))
                error_info = JsonConvert.DeserializeObject<ErrorResponse>(response);
            else
                error_info = new ErrorResponse();
        }

        /// <summary>
        /// Parses the reply as a single SecurityInfoResponse. Its int and double fields make the
        /// parse throw if the server sends a value Json.NET cannot convert to those types.
        /// </summary>
        public void SecurityInfo(SecurityInfoRequest request, out ErrorResponse error_info, out SecurityInfoResponse result)
        {
            var internalRequest = new InternalRequest();
            internalRequest.api_key = config.Key;
            internalRequest.api_secret = config.Secret;
            internalRequest.data = request;

            var response = SendRequest(internalRequest, "SecurityInfo");
            result = JsonConvert.DeserializeObject<SecurityInfoResponse>(response);
            error_info = JsonConvert.DeserializeObject<ErrorResponse>(response);
        }

        /// <summary>
        /// Posts to "Limits". Note that the result type is named LimitResponse, without the s.
        /// </summary>
        public void Limits(LimitsRequest request, out ErrorResponse error_info, out LimitResponse result)
        {
            var internalRequest = new InternalRequest();
            internalRequest.api_key = config.Key;
            internalRequest.api_secret = config.Secret;
            internalRequest.data = request;

            var response = SendRequest(internalRequest, "Limits");
            result = JsonConvert.DeserializeObject<LimitResponse>(response);
            error_info = JsonConvert.DeserializeObject<ErrorResponse>(response);
        }

        /// <summary>
        /// Posts Exchange and Symbol and parses a single GetQuoteResponse. Several numeric fields
        /// there are int, and the same conversion rule applies as for SecurityInfo.
        /// </summary>
        public void GetQuote(GetQuoteRequest request, out ErrorResponse error_info, out GetQuoteResponse result)
        {
            var internalRequest = new InternalRequest();
            internalRequest.api_key = config.Key;
            internalRequest.api_secret = config.Secret;
            internalRequest.data = request;

            var response = SendRequest(internalRequest, "GetQuote");
            result = JsonConvert.DeserializeObject<GetQuoteResponse>(response);
            error_info = JsonConvert.DeserializeObject<ErrorResponse>(response);
        }

        /// <summary>
        /// Unlike Fetchsymbol, the reply is parsed as one object, and the failure case is read
        /// through stat and Emsg or ErrorResponse. A reply that is an array would make the first
        /// parse throw.
        /// </summary>
        public void Fetchtoken(string symbol, out ErrorResponse error_info, out FetchtokenResponse result)
        {
            var request = new FetchtokenRequest(symbol);
            var internalRequest = new InternalRequest();
            internalRequest.api_key = config.Key;
            internalRequest.api_secret = config.Secret;
            internalRequest.data = request;

            var response = SendRequest(internalRequest, "fetchtoken");
            result = JsonConvert.DeserializeObject<FetchtokenResponse>(response);
            error_info = JsonConvert.DeserializeObject<ErrorResponse>(response);
        }

        /// <summary>
        /// Empty base type that lets InternalRequest.data hold any request object. Serialization
        /// still writes the concrete subclass's properties.
        /// </summary>
        public class Request
        {
        }

        /// <summary>
        /// Envelope sent on the wire. The three property names are the top-level JSON keys the
        /// server receives.
        /// </summary>
        class InternalRequest
        {
            public string api_key { get; set; }
            public string api_secret { get; set; }
            /// <summary>
            /// Typed as the base Request. Deserializing into this class would lose the subclass
            /// fields, but the class is only used for serialization.
            /// </summary>
            public Request data { get; set; }
        }

        /// <summary>
        /// All values are strings, so quantities and prices go out as JSON strings exactly as the
        /// caller formats them, such as qty "10" becoming "qty":"10". The property names, case
        /// included, are the keys sent to the server, so renaming one changes the request.
        /// </summary>
        public class PlaceOrderRequest : Request
        {
            public string strg_name { get; set; }
            public string s_prdt_ali { get; set; }
            public string Tsym { get; set; }
            public string exch { get; set; }
            public string Ttranstype { get; set; }
            public string Ret { get; set; }
            public string prctyp { get; set; }
            public string qty { get; set; }
            public string discqty { get; set; }
            public string MktPro { get; set; }
            public string Price { get; set; }
            public string TrigPrice { get; set; }
            public string PCode { get; set; }
            public string AMO { get; set; }

            public PlaceOrderRequest(string strg_name, string s_prdt_ali, string Tsym, string exch, string Ttranstype, string Ret, string prctyp, string qty, string discqty, string MktPro, string Price, string TrigPrice, string PCode, string AMO)
            {
                this.strg_name = strg_name;
                this.s_prdt_ali = s_prdt_ali;
                this.Tsym = Tsym;
                this.exch = exch;
                this.Ttranstype = Ttranstype;
                this.Ret = Ret;
                this.prctyp = prctyp;
                this.qty = qty;
                this.discqty = discqty;
                this.MktPro = MktPro;
                this.Price = Price;
                this.TrigPrice = TrigPrice;
                this.PCode = PCode;
                this.AMO = AMO;
            }
        }

        /// <summary>
        /// One element of PlaceMultiOrderRequest.orders. It is not a Request. Besides the order
        /// fields it carries order_refno, user_apikey and api_secret per order. These come from the
        /// caller's arguments, not from Config, and are sent alongside the envelope's own key and
        /// secret.
        /// </summary>
        public class OrderData
        {
            public string strg_name { get; set; }
            public string order_refno { get; set; }
            public string user_apikey { get; set; }
            public string api_secret { get; set; }
            public string s_prdt_ali { get; set; }
            public string Tsym { get; set; }
            public string exch { get; set; }
            public string Ttranstype { get; set; }
            public string Ret { get; set; }
            public string prctyp { get; set; }
            public string qty { get; set; }
            public string discqty { get; set; }
            public string MktPro { get; set; }
            public string Price { get; set; }
            public string TrigPrice { get; set; }
            public string PCode { get; set; }
            public string AMO { get; set; }

            public OrderData(string strg_name, string order_refno, string user_apikey, string api_secret, string s_prdt_ali, string Tsym, string exch, string Ttranstype, string Ret, string prctyp, string qty, string discqty, string MktPro, string Price, string TrigPrice, string PCode, string AMO)
            {
                this.strg_name = strg_name;
                this.order_refno = order_refno;
                this.user_apikey = user_apikey;
                this.api_secret = api_secret;
                this.s_prdt_ali = s_prdt_ali;
                this.Tsym = Tsym;
                this.exch = exch;
                this.Ttranstype = Ttranstype;
                this.Ret = Ret;
                this.prctyp = prctyp;
                this.qty = qty;
                this.discqty = discqty;
                this.MktPro = MktPro;
                this.Price = Price;
                this.TrigPrice = TrigPrice;
                this.PCode = PCode;
                this.AMO = AMO;
            }
        }

        /// <summary>
        /// A null array is serialized as "orders":null and an empty one as "orders":[]. Neither
        /// case is checked here.
        /// </summary>
        public class PlaceMultiOrderRequest : Request
        {
            public OrderData[] orders { get; set; }

            public PlaceMultiOrderRequest(OrderData[] orders)
            {
                this.orders = orders;
            }
        }

        /// <summary>
        /// Defines the JSON keys for a single order sent by PlaceBOOrder. Its square-off, stop-loss
        /// and trailing-stop values are all strings and are passed through unchanged.
        /// </summary>
        public class PlaceBOOrderRequest : Request
        {
            public string strg_name { get; set; }
            public string s_prdt_ali { get; set; }
            public string TokenNo { get; set; }
            public string exch { get; set; }
            public string Ttranstype { get; set; }
            public string Ret { get; set; }
            public string qty { get; set; }
            public string discqty { get; set; }
            public string Price { get; set; }
            public string ltpOratp { get; set; }
            public string SqrOffAbsOrtick { get; set; }
            public string SqrOffvalue { get; set; }
            public string SLAbsOrticks { get; set; }
            public string SLvalue { get; set; }
            public string trailingSL { get; set; }
            public string tSLticks { get; set; }

            public PlaceBOOrderRequest(string strg_name, string s_prdt_ali, string TokenNo, string exch, string Ttranstype, string Ret, string qty, string discqty, string Price, string ltpOratp, string SqrOffAbsOrtick, string SqrOffvalue, string SLAbsOrticks, string SLvalue, string trailingSL, string tSLticks)
            {
                this.strg_name = strg_name;
                this.s_prdt_ali = s_prdt_ali;
                this.TokenNo = TokenNo;
                this.exch = exch;
                this.Ttranstype = Ttranstype;
                this.Ret = Ret;
                this.qty = qty;
                this.discqty = discqty;
                this.Price = Price;
                this.ltpOratp = ltpOratp;
                this.SqrOffAbsOrtick = SqrOffAbsOrtick;
                this.SqrOffvalue = SqrOffvalue;
                this.SLAbsOrticks = SLAbsOrticks;
                this.SLvalue = SLvalue;
                this.trailingSL = trailingSL;
                this.tSLticks = tSLticks;
            }
        }

        /// <summary>
        /// Array element for PlaceMultiBOOrderRequest. Its constructor takes order_refno before
        /// strg_name, the reverse of OrderData, so positional calls must follow each constructor's
        /// own order.
        /// </summary>
        public class BOOrderData
        {
            public string order_refno { get; set; }
            public string strg_name { get; set; }
            public string user_apikey { get; set; }
            public string api_secret { get; set; }
            public string s_prdt_ali { get; set; }
            public string TokenNo { get; set; }
            public string exch { get; set; }
            public string Ttranstype { get; set; }
            public string Ret { get; set; }
            public string qty { get; set; }
            public string discqty { get; set; }
            public string Price { get; set; }
            public string ltpOratp { get; set; }
            public string SqrOffAbsOrtick { get; set; }
            public string SqrOffvalue { get; set; }
            public string SLAbsOrticks { get; set; }
            public string SLvalue { get; set; }
            public string trailingSL { get; set; }
            public string tSLticks { get; set; }

            public BOOrderData(string order_refno, string strg_name, string user_apikey, string api_secret, string s_prdt_ali, string TokenNo, string exch, string Ttranstype, string Ret, string qty, string discqty, string Price, string ltpOratp, string SqrOffAbsOrtick, string SqrOffvalue, string SLAbsOrticks, string SLvalue, string trailingSL, string tSLticks)
            {
                this.order_refno = order_refno;
                this.strg_name = strg_name;
                this.user_apikey = user_apikey;
                this.api_secret = api_secret;
                this.s_prdt_ali = s_prdt_ali;
                this.TokenNo = TokenNo;
                this.exch = exch;
                this.Ttranstype = Ttranstype;
                this.Ret = Ret;
                this.qty = qty;
                this.discqty = discqty;
                this.Price = Price;
                this.ltpOratp = ltpOratp;
                this.SqrOffAbsOrtick = SqrOffAbsOrtick;
                this.SqrOffvalue = SqrOffvalue;
                this.SLAbsOrticks = SLAbsOrticks;
                this.SLvalue = SLvalue;
                this.trailingSL = trailingSL;
                this.tSLticks = tSLticks;
            }
        }

        /// <summary>
        /// Wraps the BOOrderData array under the key "orders". Null and empty arrays are written as
        /// JSON null and [] in the same way as PlaceMultiOrderRequest.
        /// </summary>
        public class PlaceMultiBOOrderRequest : Request
        {
            public BOOrderData[] orders { get; set; }

            public PlaceMultiBOOrderRequest(BOOrderData[] orders)
            {
                this.orders = orders;
            }
        }

        /// <summary>
        /// Carries the option contract as parts: spot_sym, expiry_dt, opt_type, strike_int and
        /// offset. Unlike PlaceOrderRequest, it has no Tsym or exch.
        /// </summary>
        public class PlaceFOOptionsOrderRequest : Request
        {
            public string strg_name { get; set; }
            public string spot_sym { get; set; }
            public string expiry_dt { get; set;}
            public string opt_type { get; set; }
            public string Ttranstype { get; set; }
            public string prctyp { get; set; }
            public string qty { get; set; }
            public string Price { get; set; }
            public string TrigPrice { get; set; }
            public string PCode { get; set; }
            public string strike_int { get; set; }
            public string offset { get; set; }
           
            public PlaceFOOptionsOrderRequest(string strg_name, string spot_sym, string expiry_dt, string opt_type, string Ttranstype, string prctyp, string qty, string Price, string TrigPrice, string PCode, string strike_int, string offset)
            {
                this.strg_name = strg_name;
                this.spot_sym = spot_sym;
                this.expiry_dt = expiry_dt;
                this.opt_type = opt_type;
                this.Ttranstype = Ttranstype;
                this.prctyp = prctyp;
                this.qty = qty;
                this.Price = Price;
                this.TrigPrice = TrigPrice;
                this.PCode = PCode;
                this.strike_int = strike_int;
                this.offset = offset;
            }
        }

        /// <summary>
        /// The four fields are serialized under exactly these names, including the mixed-case
        /// SyomOrderId.
        /// </summary>
        public class ExitBOOrderRequest : Request
        {
            public string uid { get; set; }
            public string nestordernumber { get; set; }
            public string SyomOrderId { get; set; }
            public string status { get; set; }
           

            public ExitBOOrderRequest(string uid, string nestordernumber, string SyomOrderId, string status)
            {
                this.uid = uid;
                this.nestordernumber = nestordernumber;
                this.SyomOrderId = SyomOrderId;
                this.status = status;
            }
        }

        /// <summary>
        /// Exit request naming the order by NestOrd, where the BO variant uses nestordernumber.
        /// </summary>
        public class ExitCOOrderRequest : Request
        {
            public string uid { get; set; }
            public string NestOrd { get; set; }
            public string s_prdt_ali { get; set; }


            public ExitCOOrderRequest(string uid, string NestOrd, string s_prdt_ali)
            {
                this.uid = uid;
                this.NestOrd = NestOrd;
                this.s_prdt_ali = s_prdt_ali;
            }
        }

        /// <summary>
        /// Keys are written exactly as spelled. This type therefore sends Qty, Pcode and Mktpro
        /// where PlaceOrderRequest sends qty, PCode and MktPro, and the two spellings must not be
        /// made to match by renaming.
        /// </summary>
        public class ModifyOrderRequest : Request
        {

            public string uid { get; set; }
            public string Actid { get; set; }
            public string Exchangese { get; set; }
            public string Tsym { get; set; }
            public string Nstordno { get; set; }
            public string Transtype { get; set; }
            public string Prctype { get; set; }
            public string Price { get; set; }
            public string Qty { get; set; }
            public string Dscqty { get; set; }
            public string Trgprc { get; set; }
            public string Validity { get; set; }
            public string Symbol { get; set; }
            public string Filledqty { get; set; }
            public string Pcode { get; set; }
            public string Mktpro { get; set; }
            public string DateDays { get; set; }
            public string s_prdt_ali { get; set; }


            public ModifyOrderRequest(string uid,string Actid,string Exchangese,string Tsym,string Nstordno,string Transtype,string Prctype,string Price,string Qty,string Dscqty,string Trgprc,string Validity,string Symbol,string Filledqty,string Pcode,string Mktpro,string DateDays,string s_prdt_ali)
            {
                this.uid = uid;
                this.Actid = Actid;
                this.Exchangese = Exchangese;
                this.Tsym = Tsym;
                this.Nstordno = Nstordno;
                this.Transtype = Transtype;
                this.Prctype = Prctype;
                this.Price = Price;
                this.Qty = Qty;
                this.Dscqty = Dscqty;
                this.Trgprc = Trgprc;
                this.Validity = Validity;
                this.Symbol = Symbol;
                this.Filledqty = Filledqty;
                this.Pcode = Pcode;
                this.Mktpro = Mktpro;
                this.DateDays = DateDays;
                this.s_prdt_ali = s_prdt_ali;
            }
        }

        /// <summary>
        /// The symbol and exchange keys here are sTradeSymbol and sExch, not the Tsym and exch used
        /// by the placing requests.
        /// </summary>
        public class CancelOrderRequest : Request
        {
            public string uid { get; set; }
            public string NestOrd { get; set; }
            public string sTradeSymbol { get; set; }
            public string sExch { get; set; }
            public string s_prdt_ali { get; set; }


            public CancelOrderRequest(string uid, string NestOrd, string sTradeSymbol, string sExch, string s_prdt_ali)
            {
                this.uid = uid;
                this.NestOrd = NestOrd;
                this.sTradeSymbol = sTradeSymbol;
                this.sExch = sExch;
                this.s_prdt_ali = s_prdt_ali;
            }
        }

        /// <summary>
        /// The constructor takes s_prdt_ali before uid, while the JSON keys follow the property
        /// declaration order.
        /// </summary>
        public class OrderBookRequest : Request
        {
            public string s_prdt_ali { get; set; }
            public string uid { get; set; }

            public OrderBookRequest(string s_prdt_ali, string uid)
            {
                this.uid = uid;
                this.s_prdt_ali = s_prdt_ali;
            }
        }

        /// <summary>
        /// Same two fields and constructor order as OrderBookRequest, sent to a different endpoint.
        /// </summary>
        public class TradeBookRequest : Request
        {
            public string s_prdt_ali { get; set; }
            public string uid { get; set; }

            public TradeBookRequest(string s_prdt_ali, string uid)
            {
                this.uid = uid;
                this.s_prdt_ali = s_prdt_ali;
            }
        }

        /// <summary>
        /// The type value is sent as given. This class does not limit which strings are allowed.
        /// </summary>
        public class PositionBookRequest : Request
        {
            public string uid { get; set; }
            public string actid { get; set; }
            public string type { get; set; }
            public string s_prdt_ali { get; set; }

            public PositionBookRequest(string uid, string actid, string type, string s_prdt_ali)
            {
                this.uid = uid;
                this.actid = actid;
                this.type = type;
                this.s_prdt_ali = s_prdt_ali;
            }
        }

        /// <summary>
        /// Shares its field names and order with PartialPositionconvertionRequest. Only the
        /// endpoint chosen by the calling method tells the two apart.
        /// </summary>
        public class SquareOffPositionRequest : Request
        {
            public string uid { get; set; }
            public string actid { get; set; }
            public string s_prdt_ali { get; set; }
            public string Exchangeseg { get; set; }
            public string Pcode { get; set; }
            public string Netqty { get; set; }
            public string Token { get; set; }
            public string Symbol { get; set; }
            public string orderSource { get; set; }

            public SquareOffPositionRequest(string uid, string actid, string s_prdt_ali, string Exchangeseg, string Pcode, string Netqty, string Token, string Symbol, string orderSource)
            {
                this.uid = uid;
                this.actid = actid;
                this.s_prdt_ali = s_prdt_ali;
                this.Exchangeseg = Exchangeseg;
                this.Pcode = Pcode;
                this.Netqty = Netqty;
                this.Token = Token;
                this.Symbol = Symbol;
                this.orderSource = orderSource;
            }
        }

        /// <summary>
        /// Posted to "PartialPositionconvertion". The field set is the same as
        /// SquareOffPositionRequest's.
        /// </summary>
        public class PartialPositionconvertionRequest : Request
        {
            public string uid { get; set; }
            public string actid { get; set; }
            public string s_prdt_ali { get; set; }
            public string Exchangeseg { get; set; }
            public string Pcode { get; set; }
            public string Netqty { get; set; }
            public string Token { get; set; }
            public string Symbol { get; set; }
            public string orderSource { get; set; }

            public PartialPositionconvertionRequest(string uid, string actid, string s_prdt_ali, string Exchangeseg, string Pcode, string Netqty, string Token, string Symbol, string orderSource)
            {
                this.uid = uid;
                this.actid = actid;
                this.s_prdt_ali = s_prdt_ali;
                this.Exchangeseg = Exchangeseg;
                this.Pcode = Pcode;
                this.Netqty = Netqty;
                this.Token = Token;
                this.Symbol = Symbol;
                this.orderSource = orderSource;
            }
        }

        /// <summary>
        /// Three-key body: Exchange, Symbol, Transtype.
        /// </summary>
        public class LTPCoverpercentageRequest : Request
        {
            public string Exchange { get; set; }
            public string Symbol { get; set; }
            public string Transtype { get; set; }

            public LTPCoverpercentageRequest(string Exchange, string Symbol, string Transtype)
            {
                this.Exchange = Exchange;
                this.Symbol = Symbol;
                this.Transtype = Transtype;
            }
        }

        /// <summary>
        /// Serialized as {"s": …}. Fetchsymbol builds this from its string argument, so callers do
        /// not create it directly.
        /// </summary>
        public class FetchsymbolRequest : Request
        {
            public string s { get; set; }

            public FetchsymbolRequest(string s)
            {
                this.s = s;
            }
        }

        /// <summary>
        /// SrchFor is sent unchanged together with uid and Exchange.
        /// </summary>
        public class SecurityInfoRequest : Request
        {
            public string uid { get; set; }
            public string Exchange { get; set; }
            public string SrchFor { get; set; }

            public SecurityInfoRequest(string uid, string Exchange, string SrchFor)
            {
                this.uid = uid;
                this.Exchange = Exchange;
                this.SrchFor = SrchFor;
            }
        }

        /// <summary>
        /// Five string keys. A null argument is sent as an explicit JSON null.
        /// </summary>
        public class LimitsRequest : Request
        {
            public string uid { get; set; }
            public string actid { get; set; }
            public string segment { get; set; }
            public string Exchange { get; set; }
            public string product { get; set; }

            public LimitsRequest(string uid, string actid, string segment, string Exchange, string product)
            {
                this.uid = uid;
                this.actid = actid;
                this.segment = segment;
                this.Exchange = Exchange;
                this.product = product;
            }
        }

        /// <summary>
        /// Two-key body built by callers of GetQuote.
        /// </summary>
        public class GetQuoteRequest : Request
        {
            public string Exchange { get; set; }
            public string Symbol { get; set; }

            public GetQuoteRequest(string Exchange, string Symbol)
            {
                this.Exchange = Exchange;
                this.Symbol = Symbol;
            }
        }

        /// <summary>
        /// Same single "s" key as FetchsymbolRequest, built by Fetchtoken from its string argument.
        /// </summary>
        public class FetchtokenRequest : Request
        {
            public string s { get; set; }

            public FetchtokenRequest(string s)
            {
                this.s = s;
            }
        }

        /// <summary>
        /// Public fields, not properties. Json.NET fills them by name and ignores reply keys that
        /// have no field here. Every value is a string, so amounts arrive as text, and any key
        /// missing from the reply leaves its field null.
        /// </summary>
        public class LimitResponse
        {
            public string OpeningBalance;
            public string Netcashavailable;
            public string grossexposurevalue;
            public string segment;
            public string cncrealizedmtomprsnt;
            public string valueindelivery;
            public string cncsellcreditpresent;
            public string cncunrealizedmtomprsnt;
            public string deliverymarginprsnt;
            public string grossCollateral;
            public string BuyPower;
            public string PayoutAmt;
            public string cncbrokerageprsnt;
            public string turnover;
            public string unrealisedmtom;
            public string adhocscripmargin;
            public string specialmarginprsnt;
            public string BOmarginRequired;
            public string losslimit;
            public string IPOAmount;
            public string elm;
            public string cdsspreadbenefit;
            public string realisedmtom;
            public string category;
            public string nfospreadbenefit;
            public string Utilizedamount;
            public string exposuremargin;
            public string Adhoc;
            public string t1grossCollateral;
            public string directcollateralvalue;
            public string StockValuation;
            public string credits;
            public string branchadhoc;
            public string adhocmargin;
            public string additionalmarginprsnt;
            public string spanmargin;
            public string premiumpresent;
            public string BookedPNL;
            public string varmargin;
            public string marginScripBasketCustomPresent;
            public string tendermarginprsnt;
            public string cncmarginused;
            public string brokerageprsnt;
            public string UnbookedPNL;
            public string debits;
            public string COMarginRequired;
            public string multiplier;
            public string stat;
            public string mfamount;
            public string scripbasketmargin;
            public string buyExposurePrsnt;
            public string notionalcash;
            public string additionalpreexpirymarginprsnt;
            public string cncMarginElmPrsnt;
            public string PayinAmt;
            public string cncMarginVarPrsnt;
            public string mfssamountused;
            public string sellExposurePrsnt;
            public string Emsg;

        }
        /// <summary>
        /// Single-object reply for Fetchtoken. stat and Emsg carry the server's own status
        /// alongside the lookup fields.
        /// </summary>
        public class FetchtokenResponse
        {
            public string stat;
            public string token;
            public string symbol;
            public string trading_symbol;
            public string Emsg;

        }

        /// <summary>
        /// Element type of the array Fetchsymbol parses. Fetchsymbol keeps only the first element,
        /// or returns an instance with all fields null.
        /// </summary>
        public class FetchsymbolResponse
        {
            public string symbol_segment;
            public string symbol_product;
            public string symbol;
            public string symbol_token;
            public string trading_symbol;
            public string trading_symbol_desc;
            public string expiry_date;
            public string expiry_date_desc;
            public string strike_price;
            public string lot_size;
            public string seg_seq;
            public string order_seq;
            public string Emsg;

        }

        /// <summary>
        /// DecimalPrecision, SQty, Multiplier, BQty and BodLotQty are int. A value Json.NET cannot
        /// convert to int makes the whole parse throw. LTP and Ltp are separate fields, each filled
        /// by its own exact key spelling.
        /// </summary>
        public class GetQuoteResponse
        {
            public int DecimalPrecision;
            public string Low;
            public int SQty;
            public string openPrice;
            public string TSymbl;
            public string TotalSell;
            public string yearlyLowPrice;
            public string Exp;
            public string PrvClose;
            public string vwapAveragePrice;
            public string LTD;
            public string yearlyHighPrice;
            public string exchFeedTime;
            public string TickSize;
            public int Multiplier;
            public string optiontype;
            public string TradeVolume;
            public string strikeprice;
            public string BRate;
            public string Change;
            public string LTP;
            public string LTQ;
            public string PerChange;
            public string TotalBuy;
            public string LTT;
            public string companyname;
            public string stat;
            public string Ltp;
            public string SRate;
            public int BQty;
            public int BodLotQty;
            public string Series;
            public string High;
            public string Emsg;
        }

        /// <summary>
        /// Reply shape for SquareOffPosition: Result, Emsg and stat, all as strings.
        /// </summary>
        public class SquareOffPositionResponse
        {
            public string Result;
            public string Emsg;
            public string stat;
        }
        /// <summary>
        /// Same three fields as SquareOffPositionResponse, used for the PartialPositionconvertion
        /// reply.
        /// </summary>
        public class PartialPositionconvertionResponse
        {
            public string Result;
            public string Emsg;
            public string stat;
        }

        /// <summary>
        /// Every value, including Ltp and Coverprc, arrives as a string for the caller to convert.
        /// </summary>
        public class LTPCoverpercentageResponse
        {
            public string TriggerPriceRange;
            public string Ltp;
            public string Decprc;
            public string Coverprc;
            public string stat;
            public string Emsg;
        }

        /// <summary>
        /// One element of the PositionBook array. BLQty is the only int field. Quantities such as
        /// Netqty and Bqty and all prices stay strings.
        /// </summary>
        public class PositionBookResponse
        {
            public string unrealisedprofitloss;
            public string Fillsellqty;
            public string PriceNumerator;
            public string realisedprofitloss;
            public string Type;
            public string Fillbuyqty;
            public int BLQty;
            public string s_NetQtyPosConv;
            public string Sellavgprc;
            public string Exchangeseg;
            public string Opttype;
            public string Bqty;
            public string Exchange;
            public string Fillsellamt;
            public string actid;
            public string GeneralDenomenator;
            public string discQty;
            public string Instname;
            public string Netqty;
            public string sSqrflg;
            public string LTP;
            public string Tsym;
            public string Expdate;
            public string Buyavgprc;
            public string Netamt;
            public string Token;
            public string GeneralNumerator;
            public string companyname;
            public string stat;
            public string Sqty;
            public string PriceDenomenator;
            public string MtoM;
            public string Symbol;
            public string posflag;
            public string Series;
            public string BEP;
            public string Stikeprc;
            public string Pcode;
            public string Fillbuyamt;
            public string Emsg;
        }

        /// <summary>
        /// One TradeBook row. Qty, FillLeg, bqty, Filledqty, Minqty and Fillqty are int, and
        /// iSinceBOE is long. A value those types cannot hold, or a non-numeric string in them,
        /// makes the whole array parse throw.
        /// </summary>
        public class TradeBookResponse
        {
            public string series;
            public string AvgPrice;
            public string PriceNumerator;
            public string accountId;
            public string Custofrm;
            public string Ordduration;
            public string AlgoCategory;
            public string Filltime;
            public string BrokerClient;
            public string expdate;
            public string remarks;
            public string symbolname;
            public int Qty;
            public string ReportType;
            public string Exchange;
            public string Time;
            public string Prctype;
            public string usecs;
            public string Filldate;
            public string NOReqID;
            public string Exchtime;
            public string optiontype;
            public string GeneralDenomenator;
            public string ordergenerationtype;
            public string strikeprice;
            public int FillLeg;
            public long iSinceBOE;
            public string Nstordno;
            public string Tsym;
            public string GeneralNumerator;
            public string Expiry;
            public string companyname;
            public int bqty;
            public string FillId;
            public string stat;
            public string PriceDenomenator;
            public int Filledqty;
            public string panNo;
            public string Symbol;
            public string Trantype;
            public string posflag;
            public string Price;
            public string Exchseg;
            public string ExchordID;
            public string Pcode;
            public int Minqty;
            public string user;
            public string AlgoID;
            public int Fillqty;
            public string Emsg;
        }

        /// <summary>
        /// One OrderBook row. Here iSinceBOE is int, not long as in TradeBookResponse. A value
        /// above 2,147,483,647 in it, or in Cancelqty, Qty, Fillshares, Unfilledsize, Minqty,
        /// Dscqty, RefLmtPrice or COPercentage, makes the parse throw.
        /// </summary>
        public class OrderBookResponse
        {
            public int Cancelqty;
            public string AlgoCategory;
            public string modifiedBy;
            public int RefLmtPrice;
            public string Mktpro;
            public int Qty;
            public string ExpSsbDate;
            public string Trgprc;
            public string ExchOrdID;
            public int COPercentage;
            public string RequestID;
            public string usecs;
            public string orderentrytime;
            public string Avgprc;
            public int Fillshares;
            public string optionType;
            public string ordergenerationtype;
            public int iSinceBOE;
            public string InstName;
            public string Nstordno;
            public int Unfilledsize;
            public string Usercomments;
            public string mpro;
            public string ticksize;
            public string strikePrice;
            public string OrderedTime;
            public string panNo;
            public string defmktproval;
            public string ExchConfrmtime;
            public int Minqty;
            public string AlgoID;
            public string ordersource;
            public string sipindicator;
            public string decprec;
            public string series;
            public string PriceNumerator;
            public string Ordvaldate;
            public string Trsym;
            public string accountId;
            public int Dscqty;
            public string BrokerClient;
            public string reporttype;
            public string remarks;
            public string Scripname;
            public string Prc;
            public string Exchange;
            public string Sym;
            public string token;
            public string Prctype;
            public string RejReason;
            public string GeneralDenomenator;
            public string Validity;
            public string GeneralNumerator;
            public string stat;
            public string multiplier;
            public string bqty;
            public string noMktPro;
            public string discQtyPerc;
            public string Status;
            public string PriceDenomenator;
            public string SyomOrderId;
            public string Trantype;
            public string ExpDate;
            public string marketprotectionpercentage;
            public string Pcode;
            public string Exseg;
            public string user;
            public string Emsg;
        }

        /// <summary>
        /// Reply for CancelOrder. A failed call can show up either in stat and Emsg here or in the
        /// ErrorResponse parsed from the same text.
        /// </summary>
        public class CancelOrderResponse
        {
            public string Result;
            public string stat;
            public string Emsg;
        }

        /// <summary>
        /// NOrdNo is the order number sent back for the modified order.
        /// </summary>
        public class ModifyOrderResponse
        {
            public string NOrdNo;
            public string stat;
            public string Emsg;
        }

        /// <summary>
        /// Only the status pair is kept from the ExitCOOrder reply.
        /// </summary>
        public class ExitCOOrderResponse
        {
            public string stat;
            public string Emsg;
        }

        /// <summary>
        /// Same shape as ExitCOOrderResponse, used for ExitBOOrder.
        /// </summary>
        public class ExitBOOrderResponse
        {
            public string stat;
            public string Emsg;
        }

        /// <summary>
        /// Order number key is NOrdNo, like the PlaceOrder reply.
        /// </summary>
        public class PlaceFOOptionsOrderResponse
        {
            public string stat;
            public string NOrdNo;
            public string Emsg;
        }
        /// <summary>
        /// Uses nestOrderNumber for the order number, matching PlaceBOOrderResponse rather than
        /// PlaceMultiOrderResponse.
        /// </summary>
        public class PlaceMultiBOOrderResponse
        {
            public string stat;
            public string nestOrderNumber;
            public string Emsg;
        }

        /// <summary>
        /// Reply for PlaceBOOrder. Its order number arrives under nestOrderNumber.
        /// </summary>
        public class PlaceBOOrderResponse
        {
            public string stat;
            public string nestOrderNumber;
            public string Emsg;
        }
        /// <summary>
        /// Parsed as one object even though the request carries several orders, so only one NOrdNo
        /// can be read back.
        /// </summary>
        public class PlaceMultiOrderResponse
        {
            public string stat;
            public string NOrdNo;
            public string Emsg;
        }

        /// <summary>
        /// Reply for PlaceOrder: stat, the new order's NOrdNo, and Emsg.
        /// </summary>
        public class PlaceOrderResponse
        {
            public string stat;
            public string NOrdNo;
            public string Emsg;
        }

        /// <summary>
        /// SellCryCost, BuyCryCost, Totalopeninterest and openinterest are double. Blq,
        /// PermitedtoTrade, Warning, Perchgopeninterest, Issuerate and Freeze are int. A reply
        /// value those types cannot take makes the SecurityInfo parse throw.
        /// </summary>
        public class SecurityInfoResponse
        {
            public string IntPayDate;
            public string PriceQuatation;
            public double SellCryCost;
            public int Blq;
            public string HCircuitLimit;
            public double BuyCryCost;
            public string IMSpreadBenefit;
            public double Totalopeninterest;
            public string DeliveryUnits;
            public string DeliveryEndDate;
            public string OtherSellMargin;
            public string NoDelEndTime;
            public string NoDelStartDate;
            public string TickSize;
            public string ExpiryDte;
            public string OtherBuyMargin;
            public string Comments;
            public string TenderPeriod;
            public string ListingDate;
            public string Symbol;
            public string Series;
            public string CreditRating;
            public string Exposuremargin;
            public string LocalUpdateTime;
            public string IssedCapital;
            public string PriceNumerator;
            public string IsuStartDate;
            public int PermitedtoTrade;
            public string TenderPeriodEnd;
            public int Warning;
            public string Remarks;
            public string DPR1;
            public string BuyVarMargin;
            public string DPR2;
            public string BookClsStartTime;
            public int Perchgopeninterest;
            public string ExpulsionDate;
            public string Exchange;
            public int Issuerate;
            public string QuantityUnit;
            public string ReAdminDate;
            public string SellVarMargin;
            public string TenderPeriodStart;
            public string GeneralDenomenator;
            public double openinterest;
            public string ExchSeg;
            public string Spotprc;
            public string MarketType;
            public string RecordDate;
            public string ValueTradedToday;
            public string LTT;
            public string PriceUnits;
            public string GeneralNumerator;
            public string MaxOrderSize;
            public string stat;
            public string PriceDenomenator;
            public string DeliveryStartDate;
            public string LastTradingDate;
            public string LCircuitLimit;
            public int Freeze;
            public string Instrument;
            public string IsuMaturityDate;
            public string Emsg;
        }

        /// <summary>
        /// Nested object under ErrorResponse.response. All three parts are strings and stay null
        /// when the server sends no such object.
        /// </summary>
        public class ErrorDetailsResponse
        {
            public string error_no;
            public string error_msg;
            public string error_type;
        }

        /// <summary>
        /// Filled from every reply text. A successful body has neither key, so status and response
        /// stay null. The list endpoints and Fetchsymbol return a new empty instance instead of
        /// parsing a success body into it.
        /// </summary>
        public class ErrorResponse
        {
            public string status;
            public ErrorDetailsResponse response;
        }
    }
}
