/*
 * Runs a fixed sequence of Galremex API calls against settings loaded from "api.config", one call
 * per endpoint. The process-wide TLS setting comes first, then the API object is built from the
 * config, and that one instance serves every call in turn. Each call takes a request object or a
 * symbol string and reports through two out parameters: a shared error slot and an
 * endpoint-specific response.
 */
using Galremex;
using static Galremex.API;

namespace TestApplication
{
    internal class Program
    {
        private static void Main(string[] args)
        {
            // Limits HTTPS connections made through ServicePointManager to TLS 1.2 or 1.1; it is
            // set before the API object exists so that later requests use it.
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12 | System.Net.SecurityProtocolType.Tls11;
            // Reading Config from a file - Easy Method
            Config config = Config.ReadFromFile("api.config");
            API api = new API(config);
            // The default initialisers only give these variables a value before the calls below,
            // because each one is assigned again by its call's out parameter.
            SecurityInfoResponse res = default;
            LimitResponse Limits = default;
            GetQuoteResponse getquote = default;
            FetchtokenResponse fetchtoken = default;
            FetchsymbolResponse Fetchsymbol = default;
            LTPCoverpercentageResponse LTPCoverpercentage = default;
            SquareOffPositionResponse SquareOffPosition = default;
            PartialPositionconvertionResponse PartialPositionconvertion = default;
            // The three book endpoints return arrays of entries rather than a single response
            // object.
            PositionBookResponse[] PositionBook = default;
            TradeBookResponse[] TradeBook = default;
            OrderBookResponse[] OrderBook = default;
            CancelOrderResponse CancelOrder = default;
            ModifyOrderResponse ModifyOrder = default;
            ExitCOOrderResponse ExitCOOrder = default;
            ExitBOOrderResponse ExitBOOrder = default;
            // This single error variable is passed to every call, so each call overwrites what the
            // previous one stored.
            ErrorResponse err = default;
            // The calls run in a fixed order with no checks between them, so each one runs
            // whatever the earlier calls returned.
            api.ExitBOOrder(new ExitBOOrderRequest("DEMO01", "11122233437", "", "pending"), out err, out ExitBOOrder);
            api.ExitCOOrder(new ExitCOOrderRequest("DEMO01", "111222343445", "BO:BO||CNC:CNC||CO:CO||MIS:MIS||NRML:NRML"), out err, out ExitCOOrder);
            // Every argument here is a positional string, so swapping two of them still compiles
            // but sends a different request.
            api.ModifyOrder(new ModifyOrderRequest("DEMO01", "DEMO01", "nse_cm", "RELIANCE-EQ", "990930000011218", "B", "L", "45.52", "0", "0", "0", "DAY", "11184", "0", "CNC", "NA", "DAY", "BO:BO||CNC:CNC||CO:CO||MIS:MIS||NRML:NRML"), out err, out ModifyOrder);
            api.CancelOrder(new CancelOrderRequest("DEMO01", "990930000011218", "RELIANCE-EQ", "NSE", "BO:BO||CNC:CNC||CO:CO||MIS:MIS||NRML:NRML"), out err, out CancelOrder);
            api.OrderBook(new OrderBookRequest("BO:BO||CNC:CNC||CO:CO||MIS:MIS||NRML:NRML", "DEMO01"), out err, out OrderBook);
            api.TradeBook(new TradeBookRequest("BO:BO||CNC:CNC||CO:CO||MIS:MIS||NRML:NRML", "DEMO01"), out err, out TradeBook);
            api.PositionBook(new PositionBookRequest("TS24XX", "TS24XX", "DAY", "BO:BO||CNC:CNC||CO:CO||MIS:MIS||NRML:NRML"), out err, out PositionBook);
            api.SquareOffPosition(new SquareOffPositionRequest("TS24XX", "TS24XX", "BO:BO||CNC:CNC||CO:CO||MIS:MIS||NRML:NRML", "nse_cm", "CNC", "1", "11915", "YESBANK-EQ", "NEST_REST"), out err, out SquareOffPosition);
            api.PartialPositionconvertion(new PartialPositionconvertionRequest("TS24XX", "TS24XX", "BO:BO||CNC:CNC||CO:CO||MIS:MIS||NRML:NRML", "nse_cm", "CNC", "1", "11915", "YESBANK-EQ", "NEST_REST"), out err, out PartialPositionconvertion);
            api.LTPCoverpercentage(new LTPCoverpercentageRequest("NSE", "11184", "B"), out err, out LTPCoverpercentage);
            // Fetchsymbol and Fetchtoken take a bare symbol string instead of a request object.
            api.Fetchsymbol("RELIANCE-EQ", out err, out Fetchsymbol);
            api.SecurityInfo(new SecurityInfoRequest("TS24XX", "NFO", "38818"), out err, out res);
            api.Limits(new LimitsRequest("DEMO01", "TS24XX", "ALL", "NSE", ""), out err, out Limits);
            api.GetQuote(new GetQuoteRequest("NFO", "RELIANCE-EQ"), out err, out getquote);
            // After this final call, err holds only what Fetchtoken reported.
            api.Fetchtoken("RELIANCE-EQ", out err, out fetchtoken);
        }
    }
}
