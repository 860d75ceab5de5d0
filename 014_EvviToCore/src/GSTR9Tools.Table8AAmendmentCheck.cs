/*
 * Each method keeps the original and amended records whose rtnPrd, read as MMyyyy, falls between
 * dtfrom and dtto inclusive. It then picks the kept amended records for which no kept original
 * shares both stin and rtnPrd. It writes the two range counts, the unmatched count and each
 * unmatched stin and period to the console. Both methods use only their parameters and return
 * nothing.
 */
using System;
using System.Linq;
using EvviTo.JsonModels;
using EvviTo.Core;
using System.Globalization;
using EvviTo.API;

namespace EvviTo.Core
{
    public partial class GSTR9Tools
    {
        public void fnCom8AfromCDNA(GSTR9Get8ADetailsJson.CDN[] cdn, GSTR9Get8ADetailsJson.CDNA[] cdna, DateTime dtfrom, DateTime dtto)
        {
            // 1. Filter records within the requested date range
            var cdnFiltered = cdn.Where(x => {
                // The parsed date is the first day of the month at midnight. For example, "042023"
                // gives 1 April 2023 and is dropped when dtfrom is 15 April 2023. A value not in
                // MMyyyy form throws FormatException.
                var dtPeriod = DateTime.ParseExact(x.rtnPrd, "MMyyyy", CultureInfo.InvariantCulture);
                return dtPeriod >= dtfrom && dtPeriod <= dtto;
            });

            var cdnaFiltered = cdna.Where(x => {
                var dtPeriod = DateTime.ParseExact(x.rtnPrd, "MMyyyy", CultureInfo.InvariantCulture);
                return dtPeriod >= dtfrom && dtPeriod <= dtto;
            });

            // 2. LINQ to find records in CDNA that DO NOT have a matching GSTIN + Period in CDN
            var missingTdsFromCdna = cdnaFiltered
                .Where(cdnaItem => !cdnFiltered.Any(cdnItem =>
                    cdnItem.stin == cdnaItem.stin && cdnItem.rtnPrd == cdnaItem.rtnPrd))
                .ToList();

            // The filters are deferred, so each Count() runs the filter and its date parsing over
            // the whole array again. The same happens for each Any() call in the matching step.
            Console.WriteLine($"CDN Records in Range: {cdnFiltered.Count()}");
            Console.WriteLine($"CDNA Records in Range: {cdnaFiltered.Count()}");
            Console.WriteLine($"Missing TDS values from CDNA: {missingTdsFromCdna.Count}");

            foreach (var item in missingTdsFromCdna)
            {
                Console.WriteLine($"Missing: {item.stin} in Period {item.rtnPrd}");
            }
        }

        /// <summary>
        /// Runs the same steps as fnCom8AfromCDNA on ECOM and ECOMA records, matching on stin and
        /// the raw rtnPrd strings.
        /// </summary>
        public void fnCom8AfromECOMA(GSTR9Get8ADetailsJson.ECOM[] ecom, GSTR9Get8ADetailsJson.ECOMA[] ecoma, DateTime dtfrom, DateTime dtto)
        {
            // 1. Filter records within the requested date range
            var ecomFiltered = ecom.Where(x => {
                var dtPeriod = DateTime.ParseExact(x.rtnPrd, "MMyyyy", CultureInfo.InvariantCulture);
                return dtPeriod >= dtfrom && dtPeriod <= dtto;
            });

            var ecomaFiltered = ecoma.Where(x => {
                var dtPeriod = DateTime.ParseExact(x.rtnPrd, "MMyyyy", CultureInfo.InvariantCulture);
                return dtPeriod >= dtfrom && dtPeriod <= dtto;
            });

            // 2. LINQ to find records in ECOMA that DO NOT have a matching GSTIN + Period in ECOM
            var missingTdsFromCdna = ecomaFiltered
                .Where(cdnaItem => !ecomFiltered.Any(cdnItem =>
                    cdnItem.stin == cdnaItem.stin && cdnItem.rtnPrd == cdnaItem.rtnPrd))
                .ToList();

            Console.WriteLine($"CDN Records in Range: {ecomFiltered.Count()}");
            Console.WriteLine($"CDNA Records in Range: {ecomaFiltered.Count()}");
            Console.WriteLine($"Missing TDS values from CDNA: {missingTdsFromCdna.Count}");

            foreach (var item in missingTdsFromCdna)
            {
                Console.WriteLine($"Missing: {item.stin} in Period {item.rtnPrd}");
            }
        }
    }
}
