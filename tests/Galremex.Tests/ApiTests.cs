/*
 * Tests the Galremex client library against FakeService, which records each request as a path and
 * a JSON envelope and answers with the body that its Answer function returns for the verb.
 * ConfigTests check how Config.ReadFromFile and GetURL turn a settings file into keys and a base
 * address. ApiTests feed every single-object call through one data-driven theory. Each row names
 * the verb, a field of the posted "data" object and the reply field the parsed result must carry.
 * Book calls and Fetchsymbol are tested apart because their replies are JSON arrays. A last test
 * runs TestApplication as a child process against FakeService and checks the exact order of verbs
 * it posts.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using Newtonsoft.Json.Linq;
using Xunit;
using static Galremex.API;

namespace Galremex.Tests
{
    public class ConfigTests
    {
        [Fact]
        public void ReadFromFile_ReadsSettings_AndAddressSettingGivesBaseAddress()
        {
            using (var service = new FakeService())
            {
                // Settings supplies key K1, secret S1, version v1 and broker code "demo.", which
                // the first assertion reads back; with a URL element present, GetURL returns that
                // address unchanged.
                var config = Config.ReadFromFile(service.WriteConfig(FakeService.Settings + "<URL>http://127.0.0.1:1/v1/</URL>"));

                Assert.Equal(new[] { "K1", "S1", "v1", "demo." }, new[] { config.Key, config.Secret, config.Version, config.BrokerCode });
                Assert.Equal("http://127.0.0.1:1/v1/", config.GetURL());
            }
        }

        [Fact]
        public void GetURL_WithoutAddressSetting_BuildsHttpsAddress()
        {
            using (var service = new FakeService())
            {
                Assert.Equal("https://demo.api.galremex.com/v1/", Config.ReadFromFile(service.WriteConfig(FakeService.Settings)).GetURL());
            }
        }

        [Fact]
        public void ReadFromFile_MissingRequiredElement_Throws()
        {
            using (var service = new FakeService())
            {
                // The XML has key, secret, version and address but no broker code, and the test
                // requires exactly a NullReferenceException from reading it.
                string path = service.WriteConfig("<APIKey>K1</APIKey><APISecret>S1</APISecret><Version>v1</Version><URL>http://127.0.0.1:1/v1/</URL>");
                Assert.Throws<NullReferenceException>(() => Config.ReadFromFile(path));
            }
        }
    }

    public class ApiTests
    {
        /// <summary>
        /// Packs the five theory arguments in the order the test method takes them; call boxes the
        /// result as object so one signature serves every response type.
        /// </summary>
        static object[] Row(string verb, string dataPath, string sent, string replyField, Func<API, Tuple<ErrorResponse, object>> call)
        {
            return new object[] { verb, dataPath, sent, replyField, call };
        }

        /// <summary>
        /// dataPath is a JSON path into the posted "data" object and sent is the value expected
        /// there; "orders[1].order_refno" = "r2" also proves that entries keep their order.
        /// </summary>
        public static IEnumerable<object[]> SingleObjectCalls()
        {
            yield return Row("PlaceOrder", "Tsym", "RELIANCE-EQ", "NOrdNo", api => { api.PlaceOrder(new PlaceOrderRequest("st", "p", "RELIANCE-EQ", "NSE", "B", "DAY", "L", "10", "0", "NA", "2400", "0", "CNC", "NO"), out var e, out var r); return Tuple.Create(e, (object)r); });
            yield return Row("PlaceMultiOrder", "orders[1].order_refno", "r2", "NOrdNo", api => { api.PlaceMultiBOOrder(new PlaceMultiOrderRequest(new[] { Order("r1"), Order("r2") }), out var e, out var r); return Tuple.Create(e, (object)r); });
            yield return Row("PlaceBOOrder", "TokenNo", "11184", "nestOrderNumber", api => { api.PlaceBOOrder(new PlaceBOOrderRequest("st", "p", "11184", "NSE", "B", "DAY", "3", "0", "2440", "LTP", "Abs", "20", "Abs", "10", "N", "0"), out var e, out var r); return Tuple.Create(e, (object)r); });
            yield return Row("PlaceMultiBOOrder", "orders[0].TokenNo", "11915", "nestOrderNumber", api => { api.PlaceMultiBOOrder(new PlaceMultiBOOrderRequest(new[] { new BOOrderData("r1", "st", "k", "s", "p", "11915", "NSE", "S", "DAY", "5", "0", "19", "LTP", "Abs", "1", "Abs", "1", "N", "0") }), out var e, out var r); return Tuple.Create(e, (object)r); });
            yield return Row("PlaceFOOptionsOrder", "strike_int", "50", "NOrdNo", api => { api.PlaceFOOptionsOrder(new PlaceFOOptionsOrderRequest("st", "NIFTY", "26DEC", "CE", "B", "L", "75", "120", "0", "NRML", "50", "2"), out var e, out var r); return Tuple.Create(e, (object)r); });
            yield return Row("ExitBOOrder", "SyomOrderId", "SYOM7", "Emsg", api => { api.ExitBOOrder(new ExitBOOrderRequest("U1", "7", "SYOM7", "open"), out var e, out var r); return Tuple.Create(e, (object)r); });
            yield return Row("ExitCOOrder", "NestOrd", "8", "Emsg", api => { api.ExitCOOrder(new ExitCOOrderRequest("U1", "8", "p"), out var e, out var r); return Tuple.Create(e, (object)r); });
            yield return Row("ModifyOrder", "Nstordno", "9", "NOrdNo", api => { api.ModifyOrder(new ModifyOrderRequest("U1", "U1", "nse_cm", "RELIANCE-EQ", "9", "B", "L", "45.52", "3", "0", "0", "DAY", "11184", "0", "CNC", "NA", "DAY", "p"), out var e, out var r); return Tuple.Create(e, (object)r); });
            yield return Row("CancelOrder", "NestOrd", "10", "Result", api => { api.CancelOrder(new CancelOrderRequest("U1", "10", "RELIANCE-EQ", "NSE", "p"), out var e, out var r); return Tuple.Create(e, (object)r); });
            yield return Row("SquareOffPosition", "Token", "11915", "Result", api => { api.SquareOffPosition(new SquareOffPositionRequest("U1", "U1", "p", "nse_cm", "CNC", "1", "11915", "YESBANK-EQ", "NEST_REST"), out var e, out var r); return Tuple.Create(e, (object)r); });
            yield return Row("PartialPositionconvertion", "Pcode", "MIS", "Result", api => { api.PartialPositionconvertion(new PartialPositionconvertionRequest("U1", "U1", "p", "nse_cm", "MIS", "1", "11915", "YESBANK-EQ", "NEST_REST"), out var e, out var r); return Tuple.Create(e, (object)r); });
            yield return Row("LTPCoverpercentage", "Transtype", "S", "Coverprc", api => { api.LTPCoverpercentage(new LTPCoverpercentageRequest("NSE", "11184", "S"), out var e, out var r); return Tuple.Create(e, (object)r); });
            yield return Row("SecurityInfo", "SrchFor", "38818", "Symbol", api => { api.SecurityInfo(new SecurityInfoRequest("U1", "NFO", "38818"), out var e, out var r); return Tuple.Create(e, (object)r); });
            yield return Row("Limits", "segment", "ALL", "Netcashavailable", api => { api.Limits(new LimitsRequest("U1", "U1", "ALL", "NSE", ""), out var e, out var r); return Tuple.Create(e, (object)r); });
            yield return Row("GetQuote", "Symbol", "RELIANCE-EQ", "TSymbl", api => { api.GetQuote(new GetQuoteRequest("NSE", "RELIANCE-EQ"), out var e, out var r); return Tuple.Create(e, (object)r); });
            yield return Row("fetchtoken", "s", "YESBANK-EQ", "token", api => { api.Fetchtoken("YESBANK-EQ", out var e, out var r); return Tuple.Create(e, (object)r); });
        }

        static OrderData Order(string refno)
        {
            // A market buy of 1 RELIANCE-EQ that differs only by refno, so the entries of a
            // multi-order request can be told apart.
            return new OrderData("st", refno, "k", "s", "p", "RELIANCE-EQ", "NSE", "B", "DAY", "MKT", "1", "0", "NA", "0", "0", "CNC", "NO");
        }

        static JObject Sent(FakeService service, string verb)
        {
            // Assert.Single requires exactly one recorded request, so a test must call this after
            // its first API call and before any other.
            var request = Assert.Single(service.Requests);
            Assert.Equal("/v1/" + verb, request.Item1);
            Assert.Equal("K1", (string)request.Item2["api_key"]);
            Assert.Equal("S1", (string)request.Item2["api_secret"]);
            return (JObject)request.Item2["data"];
        }

        static object Field(object result, string name)
        {
            // Reply types must expose public fields: GetField returns null for a missing field or
            // a property, and the test then fails with a NullReferenceException.
            return result.GetType().GetField(name).GetValue(result);
        }

        [Theory]
        [MemberData(nameof(SingleObjectCalls))]
        public void SingleObjectCall_PostsDataToVerb_AndParsesReplyAndError(string verb, string dataPath, string sent, string replyField, Func<API, Tuple<ErrorResponse, object>> call)
        {
            using (var service = new FakeService())
            {
                // The reply carries the success field and the status/response error shape
                // together, so one call checks that the result and the ErrorResponse are both
                // parsed from the same body.
                service.Answer = v => new JObject { ["stat"] = "Ok", [replyField] = "R1", ["status"] = "error", ["response"] = new JObject { ["error_msg"] = "E1" } }.ToString();

                var reply = call(service.NewApi());

                Assert.Equal(sent, (string)Sent(service, verb).SelectToken(dataPath));
                Assert.Equal("R1", Field(reply.Item2, replyField));
                Assert.Equal("E1", reply.Item1.response.error_msg);
            }
        }

        public static IEnumerable<object[]> BookCalls()
        {
            // Each result is cast to Array so that one theory covers the three different element
            // types.
            yield return new object[] { "OrderBook", (Func<API, Tuple<ErrorResponse, Array>>)(api => { api.OrderBook(new OrderBookRequest("p", "U1"), out var e, out var r); return Tuple.Create(e, (Array)r); }) };
            yield return new object[] { "TradeBook", (Func<API, Tuple<ErrorResponse, Array>>)(api => { api.TradeBook(new TradeBookRequest("p", "U1"), out var e, out var r); return Tuple.Create(e, (Array)r); }) };
            yield return new object[] { "PositionBook", (Func<API, Tuple<ErrorResponse, Array>>)(api => { api.PositionBook(new PositionBookRequest("U1", "U1", "DAY", "p"), out var e, out var r); return Tuple.Create(e, (Array)r); }) };
        }

        [Theory]
        [MemberData(nameof(BookCalls))]
        public void BookCall_ArrayGivesResult_ObjectGivesError(string verb, Func<API, Tuple<ErrorResponse, Array>> call)
        {
            using (var service = new FakeService())
            {
                var api = service.NewApi();
                // A two-element array must give a two-element result and an ErrorResponse whose
                // status stays null.
                service.Answer = v => "[{\"stat\":\"Ok\",\"Exchange\":\"NSE\"},{\"stat\":\"Ok\"}]";
                var book = call(api);

                // "U1" here is the user id passed to each request's constructor.
                Assert.Equal("U1", (string)Sent(service, verb)["uid"]);
                Assert.Equal(2, book.Item2.Length);
                Assert.Equal("Ok", Field(book.Item2.GetValue(0), "stat"));
                Assert.Null(book.Item1.status);

                // An object reply instead of an array must leave the result null and fill the
                // error.
                service.Answer = v => "{\"stat\":\"Not_Ok\",\"status\":\"error\",\"response\":{\"error_msg\":\"E1\"}}";
                var error = call(api);

                Assert.Null(error.Item2);
                Assert.Equal("E1", error.Item1.response.error_msg);
            }
        }

        [Fact]
        public void Fetchsymbol_PostsLowerCaseVerbWithS_KeepsFirstMatchOrNone()
        {
            using (var service = new FakeService())
            {
                var api = service.NewApi();
                // Two matches are returned, but the result is a single object, and it must hold
                // the first one.
                service.Answer = v => "[{\"trading_symbol\":\"RELIANCE-EQ\"},{\"trading_symbol\":\"RELIANCE26DECFUT\"}]";
                api.Fetchsymbol("REL", out var error, out var result);

                Assert.Equal("REL", (string)Sent(service, "fetchsymbol")["s"]);
                Assert.Equal("RELIANCE-EQ", result.trading_symbol);
                Assert.Null(error.status);

                service.Answer = v => "[]";
                // An empty array still gives a non-null result, whose fields are null.
                api.Fetchsymbol("ZZZ", out error, out result);
                Assert.NotNull(result);
                Assert.Null(result.trading_symbol);
                Assert.Null(error.status);

                service.Answer = v => "{\"status\":\"error\",\"response\":{\"error_msg\":\"E1\"}}";
                api.Fetchsymbol("ZZZ", out error, out result);
                // An error reply also leaves a non-null result (its field is read without a null
                // check) and fills the error.
                Assert.Null(result.trading_symbol);
                Assert.Equal("E1", error.response.error_msg);
            }
        }

        [Fact]
        public void NonSuccessStatus_ReachesCallerAsWebException()
        {
            using (var service = new FakeService())
            {
                // Every request gets status 500, and the API call must let WebException escape
                // rather than turn it into an ErrorResponse.
                service.Status = 500;
                var api = service.NewApi();
                Assert.Throws<WebException>(() => api.Limits(new LimitsRequest("U1", "U1", "ALL", "NSE", ""), out var e, out var r));
            }
        }

        [Fact]
        public void TestApplication_ReadsApiConfigInItsFolder_AndRunsItsCallsInOrder()
        {
            using (var service = new FakeService())
            {
                // The config is written into the service's folder with the service's own address,
                // and the child process runs there, so TestApplication finds it in its working
                // folder.
                service.WriteConfig(FakeService.Settings + "<URL>" + service.Address + "</URL>");
                // Book verbs and fetchsymbol get an empty array, the shape the client parses for
                // them; every other verb gets a bare Ok object.
                service.Answer = v => v.EndsWith("Book") || v == "fetchsymbol" ? "[]" : "{\"stat\":\"Ok\"}";
                // DOTNET_HOST_PATH, when set, names the dotnet host running the tests; otherwise
                // "dotnet" is taken from the PATH.
                var start = new ProcessStartInfo(Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet", Path.Combine(AppContext.BaseDirectory, "TestApplication.dll"))
                {
                    WorkingDirectory = service.Folder,
                    RedirectStandardError = true,
                };

                using (var process = Process.Start(start))
                {
                    // Standard error is read to its end before waiting, so the child can't block
                    // on a full pipe while the test waits for it to exit.
                    string errors = process.StandardError.ReadToEnd();
                    Assert.True(process.WaitForExit(60000));
                    // On a non-zero exit code the assertion message is the child's standard error.
                    Assert.True(process.ExitCode == 0, errors);
                }

                // Comparing the whole sequence means an added, dropped or reordered call fails the
                // test; none of the Place verbs are expected, so TestApplication must make no
                // place-order calls here.
                Assert.Equal(new[] { "ExitBOOrder", "ExitCOOrder", "ModifyOrder", "CancelOrder", "OrderBook", "TradeBook", "PositionBook", "SquareOffPosition", "PartialPositionconvertion", "LTPCoverpercentage", "fetchsymbol", "SecurityInfo", "Limits", "GetQuote", "fetchtoken" },
                    service.Requests.Select(r => r.Item1.Substring("/v1/".Length)));
            }
        }
    }
}
