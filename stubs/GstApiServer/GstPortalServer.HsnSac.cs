// Stand-in for the GST API (see GstPortalServer.cs): the public HSN/SAC search that 014's HSNTools
// asks (GET /commonapi/v1.0/hsnsac?action=HSNNO|CHAPTER|DESC&search=..&exact=Y|N). It answers from
// a small list of HSN and SAC codes it keeps: by code (codes beginning with the number, or that
// code alone when exact), by chapter (the first two digits) or by words (every word in the
// description), as {"status_cd":"1","data":[{"Code":..,"Description":..}]}.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GstApiServer
{
    public partial class GstPortalServer
    {
        /// <summary>
        /// HsnSacSearch is reached from Route for any commonapi path whose third segment is hsnsac,
        /// with the action already upper-cased there. It trims the search text and selects rows
        /// from HsnSacCodes by that action. It wraps the matches as Code / Description objects and
        /// answers them through Ok. An empty search, an unknown action or no match raises
        /// PortalError, which Handle turns into the status_cd 0 error reply.
        /// </summary>
        public string UrlHsnSacSearch => BaseUrl + "/commonapi/v1.0/hsnsac";

        /// <summary>The HSN (goods) and SAC (services, chapter 99) codes the search answers from.</summary>
        private readonly List<KeyValuePair<string, string>> HsnSacCodes = new List<KeyValuePair<string, string>>
        {
            new KeyValuePair<string, string>("0401", "Milk and cream, not concentrated nor containing added sugar or other sweetening matter"),
            new KeyValuePair<string, string>("0402", "Milk and cream, concentrated or containing added sugar or other sweetening matter"),
            new KeyValuePair<string, string>("0405", "Butter and other fats and oils derived from milk; dairy spreads"),
            new KeyValuePair<string, string>("0901", "Coffee, whether or not roasted or decaffeinated; coffee husks and skins"),
            new KeyValuePair<string, string>("09011111", "Coffee, not roasted, not decaffeinated, Arabica plantation, A grade"),
            new KeyValuePair<string, string>("09012100", "Coffee, roasted, not decaffeinated"),
            new KeyValuePair<string, string>("0902", "Tea, whether or not flavoured"),
            new KeyValuePair<string, string>("09021010", "Green tea (not fermented) in immediate packings of content not exceeding 3 kg"),
            new KeyValuePair<string, string>("1006", "Rice"),
            new KeyValuePair<string, string>("1701", "Cane or beet sugar and chemically pure sucrose, in solid form"),
            new KeyValuePair<string, string>("3004", "Medicaments consisting of mixed or unmixed products for therapeutic or prophylactic uses, in measured doses"),
            new KeyValuePair<string, string>("4820", "Registers, account books, note books, order books, receipt books, letter pads, diaries"),
            new KeyValuePair<string, string>("6109", "T-shirts, singlets and other vests, knitted or crocheted"),
            new KeyValuePair<string, string>("8471", "Automatic data processing machines and units thereof; computers"),
            new KeyValuePair<string, string>("84713010", "Personal computer, portable, weighing not more than 10 kg"),
            new KeyValuePair<string, string>("8517", "Telephone sets, including smartphones and other telephones for cellular networks"),
            new KeyValuePair<string, string>("8703", "Motor cars and other motor vehicles principally designed for the transport of persons"),
            new KeyValuePair<string, string>("9954", "Construction services"),
            new KeyValuePair<string, string>("995411", "Construction services of single dwelling or multi dwelling or multi-storied residential buildings"),
            new KeyValuePair<string, string>("9963", "Accommodation, food and beverage services"),
            new KeyValuePair<string, string>("996331", "Services provided by restaurants, cafes and similar eating facilities including takeaway services"),
            new KeyValuePair<string, string>("9965", "Goods transport services"),
            new KeyValuePair<string, string>("996511", "Road transport services of goods including letters, parcels, live animals, household and office furniture"),
            new KeyValuePair<string, string>("9982", "Legal and accounting services"),
            new KeyValuePair<string, string>("998221", "Financial auditing services"),
            new KeyValuePair<string, string>("998231", "Corporate tax consulting and preparation services"),
            new KeyValuePair<string, string>("998313", "Information technology (IT) consulting and support services"),
            new KeyValuePair<string, string>("9983", "Other professional, technical and business services"),
        };

        private Reply HsnSacSearch(System.Collections.Specialized.NameValueCollection q, string action)
        {
            string search = (q["search"] ?? "").Trim();
            if (search == "") throw new PortalError(200, "HSN_9001", "Enter the HSN/SAC code, chapter or description to search");
            IEnumerable<KeyValuePair<string, string>> found;
            switch (action)
            {
                case "HSNNO":
                    found = q["exact"] == "Y" ? HsnSacCodes.Where(c => c.Key == search) : HsnSacCodes.Where(c => c.Key.StartsWith(search));
                    break;
                case "CHAPTER":
                    string chapter = search.PadLeft(2, '0');
                    found = HsnSacCodes.Where(c => c.Key.Substring(0, 2) == chapter);
                    break;
                case "DESC":
                    var words = search.ToLower().Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
                    found = HsnSacCodes.Where(c => words.All(w => c.Value.ToLower().Contains(w)));
                    break;
                default:
                    throw new PortalError(400, "HSN_9000", "Invalid action " + action);
            }
            var data = new JArray(found.Select(c => new JObject { ["Code"] = c.Key, ["Description"] = c.Value }));
            if (data.Count == 0) throw new PortalError(200, "HSN_9002", "No HSN/SAC code found for " + search);
            return Ok(new JObject { ["status_cd"] = "1", ["data"] = data });
        }
    }
}
