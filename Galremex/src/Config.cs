using System;
using System.Xml;

namespace Galremex
{
    public class Config
    {
        public string Key { get; set; }
        public string Secret { get; set; }
        public string Version { get; set; }
        public string BrokerCode { get; set; }
        /// <summary>
        /// Optional whole base address, ending where a verb can follow; it replaces the built one.
        /// </summary>
        public string URL { get; set; }

        public string GetURL()
        {
            if (!string.IsNullOrEmpty(URL))
                return URL;
            // BrokerCode is prefixed directly to "api" with no separator, so it must carry its own
            // trailing dot or be empty; Version becomes a path segment followed by a slash.
            return string.Format("https://{0}api.galremex.com/{1}/", BrokerCode, Version);
        }

        public static Config ReadFromFile(string fileName)
        {
            Config cfg = new Config();

            XmlDocument doc = new XmlDocument();
            doc.Load(fileName);
            // SelectSingleNode returns null for a missing child element, and FirstChild is null
            // for an empty one, so either case throws NullReferenceException here.
            cfg.Key = doc.DocumentElement.SelectSingleNode("APIKey").FirstChild.Value;
            cfg.Secret = doc.DocumentElement.SelectSingleNode("APISecret").FirstChild.Value;
            cfg.Version = doc.DocumentElement.SelectSingleNode("Version").FirstChild.Value;
            cfg.BrokerCode = doc.DocumentElement.SelectSingleNode("BrokerCode").FirstChild.Value;
            // The address setting is optional, so a missing or empty URL element leaves it null.
            cfg.URL = doc.DocumentElement.SelectSingleNode("URL")?.FirstChild?.Value;

            return cfg;
        }
    }
}
