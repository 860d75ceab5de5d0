/*
 * Copies a taxpayer search result parsed from JSON into a SearchTaxPayer model, mostly field for
 * field. The principal address is flattened into one comma-separated string, built up in the
 * static strAddress field. Commas in the principal nature-of-trade text become line breaks. Each
 * additional address becomes its own AdditionalBusinessPlace entry in a list that is rebuilt on
 * every call.
 */
using System;
using System.Linq;
using EvviTo.JsonModels;

namespace EvviTo.Core
{
    public static class PublicApiTools
    {
        /// <summary>
        /// Being static, this one buffer is shared by every call; it is reset to null at the start
        /// of each address build.
        /// </summary>
        static string strAddress;
        public static void ExtractSearchTaxPayerFromJSon(SearchTaxpayerJson jSearchTP, SearchTaxPayer searchTP)
        {

            searchTP.GSTIN = jSearchTP.gstin;
            searchTP.BusinessLegalName = jSearchTP.lgnm;
            searchTP.StateJurisdiction = jSearchTP.stj;
            searchTP.StateJurisdictionCode = jSearchTP.stjCd;
            searchTP.CentreJurisdictionCode = jSearchTP.ctjCd;
            searchTP.CentreJurisdiction = jSearchTP.ctj;
            searchTP.RegistrationDate = jSearchTP.rgdt;
            searchTP.TaxPayerType = jSearchTP.dty;
            searchTP.BusinessConstitution = jSearchTP.ctb;
            searchTP.TradeName = jSearchTP.tradeNam;
            searchTP.LastUpdate = jSearchTP.lstupdt;
            // Business activities are joined with commas, so ["A","B"] gives "A,B". Any exception
            // from this step is swallowed, and BusinessActivity keeps its previous value.
            try
            {
                if (jSearchTP != null && jSearchTP.nba != null)
                {
                    searchTP.BusinessActivity = string.Join(",", jSearchTP?.nba?.ToArray());
                }
            }
            catch { }
            searchTP.GSTNStatus = jSearchTP.sts;
            searchTP.CancellationDate = jSearchTP.cxdt;

            // Each address part that is not the empty string is appended after a comma, in a fixed
            // order starting with bnm. For bnm "A", flno "" and bno "5", the text so far is "A,5".
            strAddress = null;
            if (jSearchTP?.pradr?.addr?.bnm != "") { strAddress = jSearchTP?.pradr?.addr?.bnm; }
            if (jSearchTP?.pradr?.addr?.flno != "") { strAddress = strAddress + "," + jSearchTP?.pradr?.addr?.flno; }
            if (jSearchTP?.pradr?.addr?.bno != "") { strAddress = strAddress + "," + jSearchTP?.pradr?.addr?.bno; }
            if (jSearchTP?.pradr?.addr?.st != "") { strAddress = strAddress + "," + jSearchTP?.pradr?.addr?.st; }
            if (jSearchTP?.pradr?.addr?.city != "") { strAddress = strAddress + "," + jSearchTP?.pradr?.addr?.city; }
            if (jSearchTP?.pradr?.addr?.dst != "") { strAddress = strAddress + "," + jSearchTP?.pradr?.addr?.dst; }
            if (jSearchTP?.pradr?.addr?.stcd != "") { strAddress = strAddress + "," + jSearchTP?.pradr?.addr?.stcd; }
            if (jSearchTP?.pradr?.addr?.pncd != "") { strAddress = strAddress + "," + jSearchTP?.pradr?.addr?.pncd; }
            if (jSearchTP?.pradr?.addr?.loc != "") { strAddress = strAddress + "," + jSearchTP?.pradr?.addr?.loc; }
            searchTP.PermanentBussinessAddress = strAddress;
            searchTP.EInvoiceStatus = jSearchTP.einvoiceStatus ?? "";
            // Commas in the principal nature-of-trade text are replaced by the platform's newline
            // sequence.
            searchTP.NatureofTrade = jSearchTP?.pradr?.ntr?.Replace(",", Environment.NewLine);
            // A fresh collection is created on each call, so places from an earlier call are
            // discarded rather than merged.
            searchTP.additinalbusinessplace = new System.Collections.ObjectModel.ObservableCollection<SearchTaxPayer.AdditionalBusinessPlace>();
            if (jSearchTP != null)
            {
                // A null or empty adadr list leaves the new collection empty.
                if (jSearchTP.adadr?.Count > 0)
                {
                    foreach (SearchTaxpayerJson.Adadr jAdditionalAddrinfo in jSearchTP.adadr)
                    {
                        // Unlike the principal address, the parts of each additional place are
                        // kept in separate fields, and null values pass through unchanged.
                        SearchTaxPayer.AdditionalBusinessPlace AddBP = new SearchTaxPayer.AdditionalBusinessPlace();
                        AddBP.BusinessName = jAdditionalAddrinfo?.addr?.bnm;
                        AddBP.Street = jAdditionalAddrinfo?.addr?.st;
                        AddBP.Locality = jAdditionalAddrinfo?.addr?.loc;
                        AddBP.BlockNo = jAdditionalAddrinfo?.addr?.bno;
                        AddBP.District = jAdditionalAddrinfo?.addr?.dst;
                        AddBP.StateCode = jAdditionalAddrinfo?.addr?.stcd;
                        AddBP.City = jAdditionalAddrinfo?.addr?.city;
                        AddBP.FlatNo = jAdditionalAddrinfo?.addr?.flno;
                        AddBP.PinCode = jAdditionalAddrinfo?.addr?.pncd;
                        AddBP.NatureofTrade = jAdditionalAddrinfo?.ntr;
                        
                        searchTP.additinalbusinessplace.Add(AddBP);
                    }
                }
            }
           
        }
    } 
}
