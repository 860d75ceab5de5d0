/*
 * JSON model for an SRM1 form: a gstin, a numeric formNum and six optional lists for machines,
 * machine amendments, intimations, disposals, products and documents. The nested classes use
 * Json.NET's ShouldSerializeX convention: Json.NET calls the public bool method named after a
 * property and writes that property only when it returns true, so null or empty strings are left
 * out. These methods affect writing only; reading JSON fills every property as usual. Properties
 * without such a method, including numbers and most dates, are always written, at their default
 * values when unset.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace EvviTo.JsonModels
{
    public class SRM1Json
    {
        /// <summary>
        /// One machine entry. Of its strings only flag, make, modelNum, isExisting and
        /// machineRegNum can be left out; nameOfManufacturer, machineNum, address and workingStatus
        /// are written even when null.
        /// </summary>
        public class MachinDetailJson
        {
            public string flag { get; set; }
            /// <summary>
            /// Returns false for null or "", so an entry without a flag is serialized without the
            /// key.
            /// </summary>
            public bool ShouldSerializeflag()
            {
                if (String.IsNullOrEmpty(flag))
                {
                    return false;
                }
                return true;
            }
            public string make { get; set; }

            public bool ShouldSerializemake()
            {
                if (String.IsNullOrEmpty(make))
                {
                    return false;
                }
                return true;
            }
            public string modelNum { get; set; }
            public bool ShouldSerializemodelNum()
            {
                if (String.IsNullOrEmpty(modelNum))
                {
                    return false;
                }
                return true;
            }
            public string nameOfManufacturer { get; set; }
            public string machineNum { get; set; }
            /// <summary>
            /// Always written; an unset date goes out as DateTime.MinValue, 0001-01-01T00:00:00.
            /// </summary>
            public DateTime purchaseDt { get; set; }
            public string address { get; set; }
            /// <summary>
            /// A Double, so it is always written and is 0 when unset; DisposalDetailsJson keeps
            /// this field as a string so that it can be left out.
            /// </summary>
            public Double electricityConsumptionCapacity { get; set; }
            public string workingStatus { get; set; }
            public string isExisting { get; set; }
            public bool ShouldSerializeisExisting()
            {
                if (String.IsNullOrEmpty(isExisting))
                {
                    return false;
                }
                return true;
            }
            /// <summary>
            /// Conditional here, while MachineAmdDetailsJson writes its machineRegNum
            /// unconditionally.
            /// </summary>
            public string machineRegNum { get; set; }
            public bool ShouldSerializemachineRegNum()
            {
                if (String.IsNullOrEmpty(machineRegNum))
                {
                    return false;
                }
                return true;
            }
            /// <summary>
            /// A null track list is left out; an empty list is written as [].
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<TrackJson> track { get; set; }

            /// <summary>
            /// The three nested TrackJson classes are separate types with the same four fields, so
            /// a track list cannot be assigned between machine, amendment and disposal entries
            /// without copying the items.
            /// </summary>
            public class TrackJson
            {
                public int numberOfTrack { get; set; }
                public Double weightOfPackage { get; set; }
                public int packingCapacity { get; set; }
                public int totalPackingCapacity { get; set; }
            }
        }
        
        /// <summary>
        /// Amendment entry: the machine fields plus fy and amdDate, with fewer of them conditional
        /// than in MachinDetailJson.
        /// </summary>
        public class MachineAmdDetailsJson
        {
            public string flag { get; set; }
            public bool ShouldSerializeflag()
            {
                if (String.IsNullOrEmpty(flag))
                {
                    return false;
                }
                return true;
            }

            /// <summary>
            /// machineRegNum and fy have no ShouldSerialize method and are always written.
            /// </summary>
            public string machineRegNum { get; set; }
            public string fy { get; set; }
            /// <summary>
            /// amdDate is always written, like purchaseDt below.
            /// </summary>
            public DateTime amdDate { get; set; }
            public string make { get; set; }
            public bool ShouldSerializemake()
            {
                if (String.IsNullOrEmpty(make))
                {
                    return false;
                }
                return true;
            }
            public string modelNum { get; set; }
            public bool ShouldSerializemodelNum()
            {
                if (String.IsNullOrEmpty(modelNum))
                {
                    return false;
                }
                return true;
            }
            public string nameOfManufacturer { get; set; }
            public string machineNum { get; set; }
            public DateTime purchaseDt { get; set; }
            public string address { get; set; }
            public Double electricityConsumptionCapacity { get; set; }
            public string workingStatus { get; set; }
            public string isExisting { get; set; }
            public bool ShouldSerializeisExisting()
            {
                if (String.IsNullOrEmpty(isExisting))
                {
                    return false;
                }
                return true;
            }
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<TrackJson> track { get; set; }

            public class TrackJson
            {
                public int numberOfTrack { get; set; }
                public Double weightOfPackage { get; set; }
                public int packingCapacity { get; set; }
                public int totalPackingCapacity { get; set; }
            }
            
        }

        /// <summary>
        /// Intimation entry: only flag is optional; dateOfIntimation, departmentName and
        /// detailsOfDeclaration are always written.
        /// </summary>
        public class IntimationDetailsJson
        {
            public string flag { get; set; }
            public bool ShouldSerializeflag()
            {
                if (String.IsNullOrEmpty(flag))
                {
                    return false;
                }
                return true;
            }
            public DateTime dateOfIntimation { get; set; }
            public string departmentName { get; set; }
            public string detailsOfDeclaration { get; set; }
        }

        /// <summary>
        /// Disposal entry with the most optional fields: every field except machineRegNum, fy,
        /// dateOfDisposal and reasonOfDisposal can be left out.
        /// </summary>
        public class DisposalDetailsJson
        {
            public string flag { get; set; }
            public bool ShouldSerializeflag()
            {
                if (String.IsNullOrEmpty(flag))
                {
                    return false;
                }
                return true;
            }
            public string address { get; set; }
            public bool ShouldSerializeaddress()
            {
                if (String.IsNullOrEmpty(address))
                {
                    return false; 
                }
                return true;
            }
            public string modelNum { get; set; }
            public bool ShouldSerializemodelNum()
            {
                if (String.IsNullOrEmpty(modelNum))
                {
                    return false;
                }
                return true;
            }
            public string machineRegNum { get; set; }
            public string fy { get; set; }
            public DateTime dateOfDisposal { get; set; }
            public string reasonOfDisposal { get; set; }
            public string isExisting { get; set; }
            public bool ShouldSerializeisExisting()
            {
                if (String.IsNullOrEmpty(isExisting))
                {
                    return false;
                }
                return true;
            }
            public string machineNum { get; set; }
            public bool ShouldSerializemachineNum()
            {
                if (String.IsNullOrEmpty(machineNum))
                {
                    return false;
                }
                return true;
            }
            public DateTime purchaseDt { get; set; }
            /// <summary>
            /// A DateTime cannot be null, so the unset value DateTime.MinValue means "no date": a
            /// default-constructed entry leaves purchaseDt out, while any date that has been set,
            /// even 1900-01-01, is written.
            /// </summary>
            public bool ShouldSerializepurchaseDt()
            {
                if (purchaseDt == DateTime.MinValue)
                {
                    return false;
                }
                return true;
            }
            public string nameOfManufacturer { get; set; }
            public bool ShouldSerializenameOfManufacturer()
            {
                if (String.IsNullOrEmpty(nameOfManufacturer))
                {
                    return false;
                }
                return true;

            }

            public string workingStatus { get; set; }
            public bool ShouldSerializeworkingStatus()
            {
                if (String.IsNullOrEmpty(workingStatus))
                {
                    return false;
                }
                return true;
            }
            public string make { get; set; }
            public bool ShouldSerializemake()
            {
                if (String.IsNullOrEmpty(make))
                {
                    return false;
                }
                return true;
            }
            /// <summary>
            /// Holds the value as text; null or "" leaves it out of the output.
            /// </summary>
            public string electricityConsumptionCapacity { get; set; }
            public bool ShouldSerializeelectricityConsumptionCapacity()
            {
                if (String.IsNullOrEmpty(electricityConsumptionCapacity))
                {
                    return false;
                }
                return true;
            }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public List<TrackJson> track { get; set; }

            public class TrackJson
            {
                public int numberOfTrack { get; set; }
                public Double weightOfPackage { get; set; }
                public int packingCapacity { get; set; }
                public int totalPackingCapacity { get; set; }
            }
        }

        /// <summary>
        /// Product entry: only flag is optional; brandName, packingType, hsn and productDescription
        /// are written even when null.
        /// </summary>
        public class ProductDetailsJson
        {
            public string flag { get; set; }
            public bool ShouldSerializeflag()
            {
                if (String.IsNullOrEmpty(flag))
                {
                    return false;
                }
                return true;
            }
            public string brandName { get; set; }
            public string packingType { get; set; }
            /// <summary>
            /// Always written; 0 when unset.
            /// </summary>
            public Double qtyInGramPerPkt { get; set; }
            public string hsn { get; set; }
            public string productDescription { get; set; }

        }

        /// <summary>
        /// Document entry: id, ty, ct and docName are always written, while flag and hash are left
        /// out when empty.
        /// </summary>
        public class DocumentDetailsJson
        {
            public string flag { get; set; }
            public bool ShouldSerializeflag()
            {
                if (String.IsNullOrEmpty(flag))
                {
                    return false;
                }
                return true;
            }
            public string id { get; set; }
            public string ty { get; set; }
            public string ct { get; set; }
            public string docName { get; set; }
            public string hash { get; set; }
            public bool ShouldSerializehash()
            {
                if (String.IsNullOrEmpty(hash))
                {
                    return false;
                }
                return true;
            }
        }


        /// <summary>
        /// gstin and formNum are always written; formNum is an int, so an unset value goes out as
        /// 0.
        /// </summary>
        public string gstin { get; set; }
        public int formNum { get; set; }

        /// <summary>
        /// Each of the six lists is left out when null, so a payload carries only the sections that
        /// were assigned; assigning an empty list writes [].
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<MachinDetailJson> machineDetails { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<MachineAmdDetailsJson> machineAmdDetails { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<IntimationDetailsJson> intimationDetails { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<DisposalDetailsJson> disposalDetails { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<ProductDetailsJson> productDetails { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<DocumentDetailsJson> documentDetails { get; set; }

    }
}
