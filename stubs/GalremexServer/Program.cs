// Stand-in for the Galremex trading service, not the service. It lets the library and
// TestApplication run here: it answers every API call from the requests it gets and from what it
// holds in memory (instruments.csv, orders, fills and positions), and serves until it is stopped.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Galremex;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GalremexServer
{
    /// <summary>
    /// One row of instruments.csv.
    /// </summary>
    class Instrument
    {
        public string Exchange, Segment, Token, TradingSymbol, Symbol, Series;
        public double Ltp, TickSize;
        public int LotSize;
    }

    class Order
    {
        public string Number, SyomOrderId, Side, PriceType, Product, Status;
        public Instrument Inst;
        public int Qty, Filled;
        public double Price, TrigPrice, AvgPrice;
    }

    class Fill
    {
        public Order Order;
        public string FillId;
        public int Qty;
        public double Price;
    }

    /// <summary>
    /// Net of the fills in one instrument and product, less or plus what was converted.
    /// </summary>
    class Position
    {
        public Instrument Inst;
        public string Pcode;
        public int BuyQty, SellQty;
        public double BuyAmt, SellAmt;
        public int Net { get { return BuyQty - SellQty; } }
    }

    internal class Program
    {
        const double OpeningBalance = 1000000;
        /// <summary>
        /// Share of the last price that a cover order's trigger may lie away from it.
        /// </summary>
        const double CoverPercent = 2;

        static Config config;
        static List<Instrument> instruments = new List<Instrument>();
        static List<Order> orders = new List<Order>();
        static List<Fill> fills = new List<Fill>();
        static List<Position> positions = new List<Position>();
        static long nextNumber = 250000001;

        static Dictionary<string, Func<JObject, object>> handlers = new Dictionary<string, Func<JObject, object>>
        {
            { "PlaceOrder", PlaceOrder },
            { "PlaceMultiOrder", PlaceMultiOrder },
            { "PlaceBOOrder", PlaceBOOrder },
            { "PlaceMultiBOOrder", PlaceMultiBOOrder },
            { "PlaceFOOptionsOrder", PlaceFOOptionsOrder },
            { "ExitBOOrder", ExitBOOrder },
            { "ExitCOOrder", ExitCOOrder },
            { "ModifyOrder", ModifyOrder },
            { "CancelOrder", CancelOrder },
            { "OrderBook", OrderBook },
            { "TradeBook", TradeBook },
            { "PositionBook", PositionBook },
            { "SquareOffPosition", SquareOffPosition },
            { "PartialPositionconvertion", PartialPositionconvertion },
            { "LTPCoverpercentage", LTPCoverpercentage },
            { "fetchsymbol", Fetchsymbol },
            { "SecurityInfo", SecurityInfo },
            { "Limits", Limits },
            { "GetQuote", GetQuote },
            { "fetchtoken", Fetchtoken },
        };

        private static void Main(string[] args)
        {
            config = Config.ReadFromFile(args[0]);
            foreach (var line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "instruments.csv")).Skip(1))
            {
                var c = line.Split(',');
                instruments.Add(new Instrument { Exchange = c[0], Segment = c[1], Token = c[2], TradingSymbol = c[3], Symbol = c[4], Series = c[5], Ltp = Num(c[6]), LotSize = int.Parse(c[7]), TickSize = Num(c[8]) });
            }

            var listener = new HttpListener();
            listener.Prefixes.Add(config.GetURL());
            listener.Start();
            Console.WriteLine("Listening on " + config.GetURL());
            string basePath = new Uri(config.GetURL()).AbsolutePath;
            while (true)
            {
                var context = listener.GetContext();
                string verb = context.Request.Url.AbsolutePath.Substring(basePath.Length);
                string body = new StreamReader(context.Request.InputStream).ReadToEnd();
                JObject data = null;
                string reply = "";
                if (!handlers.ContainsKey(verb))
                    context.Response.StatusCode = 404;
                else
                {
                    var envelope = JObject.Parse(body);
                    data = envelope["data"] as JObject ?? new JObject();
                    bool known = (string)envelope["api_key"] == config.Key && (string)envelope["api_secret"] == config.Secret;
                    reply = JsonConvert.SerializeObject(known ? handlers[verb](data) : Error("Invalid api_key or api_secret"));
                }
                byte[] bytes = Encoding.UTF8.GetBytes(reply);
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
                Console.WriteLine("{0} {1} -> {2} {3}", verb, data == null ? body : data.ToString(Formatting.None), context.Response.StatusCode, reply);
            }
        }

        /// <summary>
        /// Carries both error shapes that the client reads: stat/Emsg and status/response.
        /// </summary>
        static object Error(string message)
        {
            return new { stat = "Not_Ok", Emsg = message, status = "error", response = new { error_no = "1", error_msg = message, error_type = "Not_Ok" } };
        }

        static string Str(JToken data, string key)
        {
            return (string)data[key] ?? "";
        }

        static double Num(string text)
        {
            double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out double value);
            return value;
        }

        static string Fmt(double value)
        {
            return value.ToString("0.00", CultureInfo.InvariantCulture);
        }

        static Instrument Find(string exchange, string tokenOrSymbol)
        {
            return instruments.FirstOrDefault(i => i.Exchange == exchange && (i.Token == tokenOrSymbol || i.TradingSymbol == tokenOrSymbol));
        }

        static Order OpenOrder(string number)
        {
            return orders.FirstOrDefault(o => o.Number == number && o.Status == "open");
        }

        /// <summary>
        /// Checks an order's side and quantity and builds it, or gives the reason it is refused.
        /// </summary>
        static Order Build(Instrument inst, string side, string priceType, string qty, string price, string trigPrice, string product, out string error)
        {
            error = null;
            if (inst == null)
                error = "Unknown instrument";
            else if (side != "B" && side != "S")
                error = "Transaction type must be B or S, not '" + side + "'";
            else if (!int.TryParse(qty, NumberStyles.None, CultureInfo.InvariantCulture, out int quantity) || quantity <= 0)
                error = "Quantity must be a positive whole number, not '" + qty + "'";
            else
                return new Order { Inst = inst, Side = side, PriceType = priceType, Qty = quantity, Price = Num(price), TrigPrice = Num(trigPrice), Product = product, Status = "open" };
            return null;
        }

        /// <summary>
        /// Numbers and stores an order, a bracket order with a SyomOrderId of its own; a market
        /// order fills at once at the last price.
        /// </summary>
        static string Place(Order order)
        {
            order.Number = (nextNumber++).ToString();
            if (order.Product == "BO")
                order.SyomOrderId = "SYOM" + order.Number;
            orders.Add(order);
            FillIfMarket(order);
            return order.Number;
        }

        static void FillIfMarket(Order order)
        {
            // An instrument with no last price (an option made up by PlaceFOOptionsOrder) can't fill.
            if (order.PriceType != "MKT" || order.Inst.Ltp <= 0)
                return;
            int qty = order.Qty - order.Filled;
            order.Filled = order.Qty;
            order.AvgPrice = order.Inst.Ltp;
            order.Status = "complete";
            fills.Add(new Fill { Order = order, FillId = "F" + order.Number, Qty = qty, Price = order.Inst.Ltp });
            var position = positions.FirstOrDefault(p => p.Inst == order.Inst && p.Pcode == order.Product);
            if (position == null)
                positions.Add(position = new Position { Inst = order.Inst, Pcode = order.Product });
            if (order.Side == "B")
            {
                position.BuyQty += qty;
                position.BuyAmt += qty * order.Inst.Ltp;
            }
            else
            {
                position.SellQty += qty;
                position.SellAmt += qty * order.Inst.Ltp;
            }
        }

        static Order BuildOrder(JToken d, out string error)
        {
            return Build(Find(Str(d, "exch"), Str(d, "Tsym")), Str(d, "Ttranstype"), Str(d, "prctyp"), Str(d, "qty"), Str(d, "Price"), Str(d, "TrigPrice"), Str(d, "PCode"), out error);
        }

        /// <summary>
        /// A bracket order is found by token and stays open.
        /// </summary>
        static Order BuildBOOrder(JToken d, out string error)
        {
            return Build(Find(Str(d, "exch"), Str(d, "TokenNo")), Str(d, "Ttranstype"), "L", Str(d, "qty"), Str(d, "Price"), "0", "BO", out error);
        }

        static object PlaceOrder(JObject d)
        {
            var order = BuildOrder(d, out string error);
            if (order == null)
                return Error(error);
            return new { stat = "Ok", NOrdNo = Place(order) };
        }

        delegate Order Builder(JToken entry, out string error);

        /// <summary>
        /// Checks every entry first, so a refused entry leaves none of them placed.
        /// </summary>
        static string PlaceAll(JToken entries, Builder build, out string error)
        {
            var built = new List<Order>();
            foreach (var entry in entries as JArray ?? new JArray())
            {
                var order = build(entry, out error);
                if (order == null)
                {
                    error = string.Format("Order {0} (order_refno '{1}'): {2}", built.Count, Str(entry, "order_refno"), error);
                    return null;
                }
                built.Add(order);
            }
            error = built.Count == 0 ? "No orders" : null;
            return string.Join(",", built.Select(Place));
        }

        static object PlaceMultiOrder(JObject d)
        {
            string numbers = PlaceAll(d["orders"], BuildOrder, out string error);
            if (error != null)
                return Error(error);
            return new { stat = "Ok", NOrdNo = numbers };
        }

        static object PlaceBOOrder(JObject d)
        {
            var order = BuildBOOrder(d, out string error);
            if (order == null)
                return Error(error);
            return new { stat = "Ok", nestOrderNumber = Place(order) };
        }

        static object PlaceMultiBOOrder(JObject d)
        {
            string numbers = PlaceAll(d["orders"], BuildBOOrder, out string error);
            if (error != null)
                return Error(error);
            return new { stat = "Ok", nestOrderNumber = numbers };
        }

        /// <summary>
        /// The strike is the multiple of strike_int nearest the underlying's last price, moved by
        /// offset steps; the trading symbol joins spot_sym, expiry_dt, strike and opt_type.
        /// </summary>
        static object PlaceFOOptionsOrder(JObject d)
        {
            var spot = instruments.FirstOrDefault(i => i.TradingSymbol == Str(d, "spot_sym"));
            double step = Num(Str(d, "strike_int"));
            if (spot == null)
                return Error("Unknown underlying '" + Str(d, "spot_sym") + "'");
            if (step <= 0 || !int.TryParse(Str(d, "offset"), NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out int offset))
                return Error("strike_int must be a positive number and offset a whole number");
            double strike = Math.Round(spot.Ltp / step) * step + offset * step;
            string symbol = Str(d, "spot_sym") + Str(d, "expiry_dt") + strike.ToString(CultureInfo.InvariantCulture) + Str(d, "opt_type");
            var option = new Instrument { Exchange = "NFO", Segment = "nse_fo", Token = "", TradingSymbol = symbol, Symbol = spot.Symbol, Series = "OPT", LotSize = spot.LotSize, TickSize = spot.TickSize };
            var order = Build(option, Str(d, "Ttranstype"), Str(d, "prctyp"), Str(d, "qty"), Str(d, "Price"), Str(d, "TrigPrice"), Str(d, "PCode"), out string error);
            if (order == null)
                return Error(error);
            return new { stat = "Ok", NOrdNo = Place(order) };
        }

        static object ExitBOOrder(JObject d)
        {
            var order = OpenOrder(Str(d, "nestordernumber"));
            if (order == null || order.Product != "BO" || order.SyomOrderId != Str(d, "SyomOrderId"))
                return Error("No open bracket order " + Str(d, "nestordernumber") + " with SyomOrderId '" + Str(d, "SyomOrderId") + "'");
            order.Status = "exited";
            return new { stat = "Ok" };
        }

        static object ExitCOOrder(JObject d)
        {
            var order = OpenOrder(Str(d, "NestOrd"));
            if (order == null || order.Product != "CO")
                return Error("No open cover order " + Str(d, "NestOrd"));
            order.Status = "exited";
            return new { stat = "Ok" };
        }

        static object ModifyOrder(JObject d)
        {
            var order = OpenOrder(Str(d, "Nstordno"));
            if (order == null)
                return Error("No open order " + Str(d, "Nstordno"));
            var changed = Build(order.Inst, order.Side, Str(d, "Prctype"), Str(d, "Qty"), Str(d, "Price"), Str(d, "Trgprc"), order.Product, out string error);
            if (changed == null)
                return Error(error);
            order.PriceType = changed.PriceType;
            order.Qty = changed.Qty;
            order.Price = changed.Price;
            order.TrigPrice = changed.TrigPrice;
            FillIfMarket(order);
            return new { stat = "Ok", NOrdNo = order.Number };
        }

        static object CancelOrder(JObject d)
        {
            var order = OpenOrder(Str(d, "NestOrd"));
            if (order == null)
                return Error("No open order " + Str(d, "NestOrd"));
            order.Status = "cancelled";
            return new { stat = "Ok", Result = "Order " + order.Number + " cancelled" };
        }

        static object OrderBook(JObject d)
        {
            return orders.Select(o => new { Nstordno = o.Number, Trsym = o.Inst.TradingSymbol, o.Inst.Exchange, token = o.Inst.Token, Trantype = o.Side, Prctype = o.PriceType, o.Qty, Prc = Fmt(o.Price), Trgprc = Fmt(o.TrigPrice), Avgprc = Fmt(o.AvgPrice), Fillshares = o.Filled, Unfilledsize = o.Qty - o.Filled, o.Status, Pcode = o.Product, o.SyomOrderId });
        }

        static object TradeBook(JObject d)
        {
            return fills.Select(f => new { Nstordno = f.Order.Number, Tsym = f.Order.Inst.TradingSymbol, f.Order.Inst.Exchange, Trantype = f.Order.Side, f.Qty, Filledqty = f.Qty, Price = Fmt(f.Price), AvgPrice = Fmt(f.Order.AvgPrice), Pcode = f.Order.Product, f.FillId });
        }

        static object PositionBook(JObject d)
        {
            return positions.Select(p => new
            {
                Tsym = p.Inst.TradingSymbol,
                p.Inst.Token,
                p.Inst.Exchange,
                p.Pcode,
                Fillbuyqty = p.BuyQty.ToString(),
                Fillsellqty = p.SellQty.ToString(),
                Netqty = p.Net.ToString(),
                Buyavgprc = Fmt(p.BuyQty == 0 ? 0 : p.BuyAmt / p.BuyQty),
                Sellavgprc = Fmt(p.SellQty == 0 ? 0 : p.SellAmt / p.SellQty),
                LTP = Fmt(p.Inst.Ltp),
            });
        }

        static object SquareOffPosition(JObject d)
        {
            var position = positions.FirstOrDefault(p => p.Inst.Token == Str(d, "Token") && p.Pcode == Str(d, "Pcode") && p.Net != 0);
            if (position == null)
                return Error("No open position in token " + Str(d, "Token") + " with product " + Str(d, "Pcode"));
            var order = new Order { Inst = position.Inst, Side = position.Net > 0 ? "S" : "B", PriceType = "MKT", Qty = Math.Abs(position.Net), Product = position.Pcode, Status = "open" };
            Place(order);
            return new { stat = "Ok", Result = "Position in " + position.Inst.TradingSymbol + " squared off by order " + order.Number };
        }

        /// <summary>
        /// Moves Netqty of the position held in Token under another product to product Pcode.
        /// </summary>
        static object PartialPositionconvertion(JObject d)
        {
            var from = positions.FirstOrDefault(p => p.Inst.Token == Str(d, "Token") && p.Pcode != Str(d, "Pcode") && p.Net != 0);
            if (from == null)
                return Error("No position in token " + Str(d, "Token") + " to convert to " + Str(d, "Pcode"));
            if (!int.TryParse(Str(d, "Netqty"), NumberStyles.None, CultureInfo.InvariantCulture, out int qty) || qty <= 0 || qty > Math.Abs(from.Net))
                return Error("Netqty must be a whole number from 1 to " + Math.Abs(from.Net));
            var to = positions.FirstOrDefault(p => p.Inst == from.Inst && p.Pcode == Str(d, "Pcode"));
            if (to == null)
                positions.Add(to = new Position { Inst = from.Inst, Pcode = Str(d, "Pcode") });
            if (from.Net > 0)
            {
                double amount = qty * from.BuyAmt / from.BuyQty;
                from.BuyQty -= qty;
                from.BuyAmt -= amount;
                to.BuyQty += qty;
                to.BuyAmt += amount;
            }
            else
            {
                double amount = qty * from.SellAmt / from.SellQty;
                from.SellQty -= qty;
                from.SellAmt -= amount;
                to.SellQty += qty;
                to.SellAmt += amount;
            }
            return new { stat = "Ok", Result = qty + " of " + from.Inst.TradingSymbol + " moved from " + from.Pcode + " to " + to.Pcode };
        }

        /// <summary>
        /// A buy's cover trigger lies up to CoverPercent below the last price, a sell's above it.
        /// </summary>
        static object LTPCoverpercentage(JObject d)
        {
            var inst = Find(Str(d, "Exchange"), Str(d, "Symbol"));
            string side = Str(d, "Transtype");
            if (inst == null || (side != "B" && side != "S"))
                return Error("Unknown instrument or transaction type");
            double cover = inst.Ltp * (side == "B" ? 100 - CoverPercent : 100 + CoverPercent) / 100;
            string range = side == "B" ? Fmt(cover) + "-" + Fmt(inst.Ltp) : Fmt(inst.Ltp) + "-" + Fmt(cover);
            return new { stat = "Ok", Ltp = Fmt(inst.Ltp), Decprc = "2", Coverprc = Fmt(cover), TriggerPriceRange = range };
        }

        static object Fetchsymbol(JObject d)
        {
            return instruments.Where(i => i.TradingSymbol.StartsWith(Str(d, "s"), StringComparison.OrdinalIgnoreCase))
                .Select(i => new { symbol = i.Symbol, symbol_token = i.Token, trading_symbol = i.TradingSymbol, symbol_segment = i.Segment, lot_size = i.LotSize.ToString() });
        }

        static object Fetchtoken(JObject d)
        {
            var inst = instruments.FirstOrDefault(i => i.TradingSymbol == Str(d, "s"));
            if (inst == null)
                return Error("Unknown trading symbol '" + Str(d, "s") + "'");
            return new { stat = "Ok", token = inst.Token, symbol = inst.Symbol, trading_symbol = inst.TradingSymbol };
        }

        static object SecurityInfo(JObject d)
        {
            var inst = instruments.FirstOrDefault(i => i.Exchange == Str(d, "Exchange") && i.Token == Str(d, "SrchFor"));
            if (inst == null)
                return Error("No token " + Str(d, "SrchFor") + " on " + Str(d, "Exchange"));
            return new { stat = "Ok", inst.Symbol, inst.Exchange, ExchSeg = inst.Segment, TickSize = Fmt(inst.TickSize), inst.Series, Blq = inst.LotSize };
        }

        static object GetQuote(JObject d)
        {
            var inst = Find(Str(d, "Exchange"), Str(d, "Symbol"));
            if (inst == null)
                return Error("No symbol " + Str(d, "Symbol") + " on " + Str(d, "Exchange"));
            return new { stat = "Ok", LTP = Fmt(inst.Ltp), Ltp = Fmt(inst.Ltp), TSymbl = inst.TradingSymbol, TickSize = Fmt(inst.TickSize), BodLotQty = inst.LotSize, DecimalPrecision = 2, Multiplier = 1, inst.Series };
        }

        /// <summary>
        /// Utilizedamount is the value of open orders plus the net bought value of the fills.
        /// </summary>
        static object Limits(JObject d)
        {
            double used = orders.Where(o => o.Status == "open").Sum(o => o.Qty * o.Price)
                + fills.Sum(f => (f.Order.Side == "B" ? 1 : -1) * f.Qty * f.Price);
            return new { stat = "Ok", OpeningBalance = Fmt(OpeningBalance), Utilizedamount = Fmt(used), Netcashavailable = Fmt(OpeningBalance - used) };
        }
    }
}
