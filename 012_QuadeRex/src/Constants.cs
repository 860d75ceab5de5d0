/*
 * Static lookup data and helpers: fixed text/value picklists, a state-name-to-code map, district
 * names per state, remote lookups by state, and the master database connection string. The numeric
 * state code links them. StateCodeDict turns an upper-case state name into an int, and
 * GetDistrictList uses that int as an index into districtList. GetWardCircSecNoList sends the
 * code, padded to two digits, to a remote JSON service and returns the strings found there.
 * DbSetting is shared process-wide and must be filled before GetMasterCnStr is called.
 */
using MySql.Data.MySqlClient;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Windows.Forms;

namespace QuadeRex
{
    public static class Constants
    {
        /// <summary>
        /// Starts null and nothing in this class assigns it, so it must be set before any
        /// connection string is requested.
        /// </summary>
        public static DBSetting DbSetting;

        /// <summary>
        /// Picks the first DbConfig whose DBFor equals MASTER, ignoring letter case because the
        /// stored value is upper-cased before comparing, and returns its DBConnString unchanged.
        /// DbSetting, its dbConfigs list and a MASTER entry must all exist, and every entry checked
        /// before the match needs a non-null DBFor. If any of these is missing, a
        /// NullReferenceException is thrown.
        /// </summary>
        public static string GetMasterCnStr()
        {
            return DbSetting.dbConfigs.Where(x => x.DBFor.ToUpper() == "MASTER").FirstOrDefault().DBConnString;
        }

        /// <summary>
        /// Keys are upper-case names, and the default comparer is case-sensitive, so a mixed-case
        /// name such as StateList's "Kerala" must be upper-cased first. A name that is not present
        /// throws KeyNotFoundException when indexed. Each value is both the int behind StateList's
        /// two-digit Value and the index into districtList, e.g. "KERALA" gives 32, StateList holds
        /// "32", and districtList[32] lists the Kerala districts.
        /// </summary>
        public static Dictionary<string, int> StateCodeDict = new Dictionary<string, int>
        {
            {"ANDAMAN AND NICOBAR ISLANDS",35},{"ANDHRA PRADESH",37},{"ARUNACHAL PRADESH",12},
            {"ASSAM",18},{"BIHAR",10},{"CHANDIGARH",4},{"CHHATTISGARH",22},{"DADRA AND NAGAR HAVELI",26},
            {"DAMAN AND DIU",25},{"DELHI",7},{"GOA",30},{"GUJARAT",24},{"HARYANA",6},{"HIMACHAL PRADESH",2},{"JAMMU AND KASHMIR",1},
            {"JHARKHAND",20},{"KARNATAKA",29},{"KERALA",32},{"LAKSHADWEEP",31},{"MADHYA PRADESH",23},{"MAHARASHTRA",27},{"MANIPUR",14},
            {"MEGHALAYA",17},{"MIZORAM",15},{"NAGALAND",13},{"ODISHA",21},{"PUDUCHERRY",34},{"PUNJAB",3},{"RAJASTHAN",8},{"SIKKIM",11},
            {"TAMIL NADU",33},{"TELANGANA",36},{"TRIPURA",16},{"UTTAR PRADESH",9},{"UTTARAKHAND",5},{"WEST BENGAL",19}
        };
        

        /// <summary>
        /// Positions are numeric state codes, not StateList order, and the blank strings keep every
        /// later state at its own code; for example, index 7 holds the Delhi districts. Each entry
        /// is one comma-separated string. Inserting or removing an entry shifts every later state
        /// onto another state's districts.
        /// </summary>
        public static string[] districtList = {"",
    "Anantnag,Bandipore,Baramulla,Budgam,Doda,Ganderbal,Jammu,Kargil,Kathua,Kishtwar,Kulgam,Kupwara,Leh,Poonch,Pulwama,Rajouri,Ramban,Reasi,Samba,Shopian,Srinagar,Udhampur",
    "Bilaspur,Chamba,Hamirpur,Kangra,Kinnaur,Kullu,Lahaul & Spiti,Mandi,Shimla,Sirmaur,Solan,Una",
    "Amritsar,Barnala,Bathinda,Faridkot,Fatehgarh Sahib,Fazilka,Ferozepur,Gurdaspur,Hoshiarpur,Jalandhar,Kapurthala,Ludhiana,Mansa,Moga,Muktsar,Nawanshahr,Patiala,Pathankot,Rupnagar,Sangrur,SAS Nagar,Tarn Taran",
    "Chandigarh",
    "Almora,Bageshwar,Champawat,Chamoli,Dehradun,Haridwar,Nainital,Pauri Garhwal,Pithoragarh,Rudraprayag,Tehri Garhwal,Udham Singh Nagar,Uttarkashi",
    "Ambala,Bhiwani,Faridabad,Fatehabad,Gurgaon,Hisar,Jhajjar,Jind,Kaithal,Karnal,Kurukshetra,Mahendragarh,Mewat,Panchkula,Palwal,Panipat,Rewari,Rohtak,Sirsa,Sonipat,Yamunanagar",
    "Central Delhi,East Delhi,North East Delhi,New Delhi,North Delhi,North West Delhi,South East Delhi,Shahdara,South Delhi,South West Delhi,West Delhi",
    "Ajmer,Alwar,Banswara,Barmer,Bharatpur,Bhilwara,Bikaner,Baran,Bundi,Chittorgarh,Churu,Dausa,Dholpur,Dungarpur,Hanumangarh,Jalore,Jhalawar,Jhunjhunu,Jaipur,Jaisalmer,Jodhpur,Karauli,Kota,Nagaur,Pali,Pratapgarh,Rajsamand,Sawai Madhopur,Sikar,Sirohi,Sri Ganganagar,Tonk,Udaipur",
    "Agra,Aligarh,Allahabad,Ambedkar Nagar,Amethi,Amroha,Auraiya,Azamgarh,Barabanki,Baghpat,Bahraich,Balrampur,Banda,Bareilly,Basti,Bijnor,Ballia,Budaun,Bulandshahar,Chandauli,Chitrakoot,Deoria,Etah,Etawah,Faizabad,Farrukhabad,Fatehpur,Firozabad,Gautam Buddha Nagar,Gonda,Gorakhpur,Ghaziabad,Ghazipur,Hamirpur,Hapur,Hardoi,Hathras,Jalaun,Jaunpur,Jhansi,Kaushambi,Kanshiramnagar,Kanpur Dehat,Kannauj,Kanpur Nagar,Kushinagar,Lakhimpur,Lalitpur,Lucknow,Mahoba,Mainpuri,Mathura,Mau,Meerut,Maharajganj,Mirzapur,Moradabad,Muzaffarnagar,Pilibhit,Pratapgarh,RaeBareli,Rampur,Saharanpur,Sambhal,Shahjahanpur,Shamali,Shravasti,Siddharth Nagar,Sitapur,Sant Kabir Nagar,Sonbhadra,Sant Ravidas Nagar,Sultanpur,Unnao,Varanasi",
    "Araria,Arwal,Aurangabad,Banka,Begusarai,Bhagalpur,Bhojpur,Buxar,Darbhanga,East Champaran,Gaya,Gopalganj,Jamui,Jehanabad,Kaimur (Bhabua),Katihar,Khagaria,Kishanganj,Lakhisarai,Madhubani,Madhepura,Munger,Muzaffarpur,Nalanda,Nawada,Patna,Purnea,Rohtas,Saharsa,Samastipur,Saran,Sheohar,Sheikhpura,Sitamarhi,Siwan,Supaul,Vaishali,West Champaran",
    "East Sikkim,North Sikkim,South Sikkim,West Sikkim",
    "Anjaw,Changlang,Dibang Valley,East Kameng,East Siang,Kurung Kumey,Lower Dibang Valley,Lohit,Longding,Lower Subansiri,Papum Pare,Tawang,Tirap,Upper Siang,Upper Subansiri,West Kameng,West Siang",
    "Dimapur,Kiphire,Kohima,Longleng,Mokokchung,Mon,Peren,Phek,Tuensang,Wokha,Zunheboto",
    "Bishnupur,Chandel,Churachandpur,Imphal East,Imphal West,Senapati,Tamenglong,Thoubal,Ukhrul",
    "Aizawl,Champhai,Kolasib,Lawngtlai,Lunglei,Mamit,Saiha,Serchhip",
    "Dhalai,Gomati,Khowai,North Tripura,Sepahijala,South Tripura,Unakoti,West Tripura",
    "East Garo Hills,East Jaintia Hills,East Khasi Hills,North Garo Hills,Ri Bhoi,South Garo Hills,South West Garo Hills,South West Khasi Hills,West Garo Hills,West Jaintia Hills,West Khasi Hills",
    "Baksa,Barpeta,Bongaigaon,Cachar,Chirang,Darrang,Dhemaji,Dhubri,Dibrugarh,Goalpara,Golaghat,Hailakandi,Jorhat,Karbi Anglong,Kamrup,Kamrup Metropolitan,Karimganj,Kokrajhar,Lakhimpur,Morigaon,Nagaon,Nalbari,Dima Hasao (North Cachar Hills),Sivasagar,Sonitpur,Tinsukia,Udalguri",
    "Bankura,Bardhaman,Birbhum,Cooch Behar,Darjeeling,East Medinipur,Hooghly,Howrah,Jalpaiguri,Kolkata,Malda,Murshidabad,Nadia,North Dinajpur,North 24 Parganas,Purulia,South Dinajpur,South 24 Parganas,West Medinipur",
    "Bokaro,Chatra,Deoghar,Dhanbad,Dumka,East Singhbhum,Garhwa,Giridih,Godda,Gumla,Hazaribag,Jamtara,Khunti,Koderma,Latehar,Lohardaga,Pakur,Palamu,Ramgarh,Ranchi,Sahibganj,Seraikela-Kharsawan,Simdega,West Singhbhum",
    "Angul,Bargarh,Bhadrak,Balangir,Balasore,Boudh,Cuttack,Deogarh,Dhenkanal,Gajapati,Ganjam,Jagatsinghapur,Jajpur,Jharsuguda,Kalahandi,Kandhamal,Kendujhar,Khordha,Kendrapara,Koraput,Malkangiri,Mayurbhanj,Nabarangpur,Nayagarh,Nuapada,Puri,Rayagada,Sonepur,Sambalpur,Sundargarh",
    "Baloda Bazar,Balod,Balrampur,Bastar,Bemetara,Bijapur,Bilaspur,Dhamtari,Durg,Gariaband,Janjgir-Champa,Jashpur,Kabirdham-Kawardha,Korba,Korea,Kondagaon,Mahasamund,Mungeli,Narayanpur,North Bastar-Kanker,Raigarh,Raipur,Rajnandgaon,Dantewada (South Bastar),Surguja,Surajpur,Sukma",
    "Agarmalwa,Alirajpur,Anuppur,Ashoknagar,Balaghat,Barwani,Betul,Bhind,Bhopal,Burhanpur,Chhatarpur,Chhindwara,Damoh,Datia,Dewas,Dhar,Dindori,Guna,Gwalior,Harda,Hoshangabad,Indore,Jabalpur,Jhabua,Katni,Khargone,Khandwa,Mandla,Mandsaur,Morena,Narsinghpur,Neemuch,Panna,Raisen,Rajgarh,Ratlam,Rewa,Sagar,Satna,Sehore,Seoni,Shahdol,Sheopur,Shivpuri,Shajapur,Sidhi,Singrauli,Tikamgarh,Ujjain,Umaria,Vidisha",
    "Ahmedabad,Amreli,Anand,Aravalli,Banaskantha,Bhavnagar,Bharuch,Botad,Chhota Udepur,Dahod,Dangs,Devbhoomi Dwarka,Gandhinagar,Gir Somnath,Jamnagar,Junagadh,Kachchh,Kheda,Mahisagar,Mehsana,Morbi,Narmada,Navsari,Panchmahals,Patan,Porbandar,Rajkot,Sabarkantha,Surendranagar,Surat,Tapi,Vadodara,Valsad",
    "Daman,Diu",
    "Dadra & Nagar Haveli",
    "Ahmednagar,Akola,Amravati,Aurangabad,Beed,Bhandara,Buldhana,Chandrapur,Dhule,Gadchiroli,Gondia,Hingoli,Jalna,Jalgaon,Kolhapur,Latur,Mumbai Suburban,Mumbai City,Nagpur,Nandurbar,Nashik,Nanded,Osmanabad,Palghar,Parbhani,Pune,Raigad,Ratnagiri,Sangli,Satara,Sindhudurg,Solapur,Thane,Wardha,Washim,Yavatmal",
    "",
    "Bagalkot,Ballari (Bellary),Belagavi (Belgaum),Bidar,Bengaluru (Bangalore) Rural,Bengaluru (Bangalore) Urban,Chamrajanagar,Chikballapur,Chitradurga,Chikkamagaluru (Chikmagalur),Dakshina Kannada,Davangere,Dharwad,Gadag,Hassan,Haveri,Kalaburagi (Gulbarga),Kodagu,Kolar,Koppal,Mandya,Mysuru (Mysore),Raichur,Ramanagara,Shivamogga (Shimoga),Tumakuru (Tumkur),Udupi,Uttara Kannada,Vijayapura (Bijapur),Yadgir",
    "North Goa,South Goa",
    "Lakshadweep",
    "Alappuzha,Ernakulam,Idukki,Kannur,Kasaragod,Kollam,Kottayam,Kozhikode,Malappuram,Palakkad,Pathanamthitta,Thiruvananthapuram,Thrissur,Wayanad",
    "Ariyalur,Chennai,Coimbatore,Cuddalore,Dharmapuri,Dindigul,Erode,Karur,Kanyakumari,Kanchipuram,Krishnagiri,Madurai,Nagapattinam,Namakkal,Nilgiris,Perambalur,Pudukkottai,Ramanathapuram,Salem,Sivaganga,Thanjavur,Theni,Thoothukudi,Tiruvannamalai,Tiruppur,Tiruvarur,Tirunelveli,Tiruchirappalli,Tiruvallur,Vellore,Viluppuram,Virudhunagar",
    "Karaikal,Mahe,Pondicherry,Yanam",
    "Nicobar,North and Middle Andaman,South Andaman",
    "Adilabad,Badradri,Hyderabad,Jagitial,Jangoan,Jayashankar,Jogulamba,Kamareddy,Karimnagar,Khammam,Komaram Bheem,Mahabubanad,Mahabubnagar,Mancherial,Medchal - Malkajgiri,Medak,Nagarkurnool,Nalgonda,Nirmal,Nizamabad,Peddapalli,Rajanna,Ranga Reddy,Sangareddy,Siddipet,Suryapet,Vikarabad,Wanaparthy,Warangal Rural,Warangal Urban,Yadadri",
    "Anantapur,Chittoor,East Godavari,Guntur,YSR District Kadapa (Cuddapah),Krishna,Kurnool,Sri Potti Sriramulu Nellore,Prakasam,Srikakulam,Visakhapatnam,Vizianagaram,West Godavari" };
        /// <summary>
        /// Takes the int code, not a name or StateList's string Value. A selected Value such as
        /// "04" must be parsed to 4 first. For example, StateCodeDict["GOA"] gives 30, index 30
        /// holds "North Goa,South Goa", and the result is those two names.
        /// </summary>
        public static List<string> GetDistrictList(int StateCode)
        {
            // The argument is used directly as an index, so it must be a numeric state code from 1
            // to 37; 0 and any larger value fail with an index exception, and no name lookup is
            // done here. Splitting on commas returns a list with one empty string for code 0 and
            // for 28, whose entries are empty, not an empty list. The Andhra Pradesh entry
            // contains "YSR District Kadapa (Cuddapah)", which this split keeps as one item.
            return districtList[StateCode].Split(',').ToList();
        }

        /// <summary>
        /// Formats the code with D2, so 7 becomes "07" and 29 stays "29", the same form StateList
        /// stores as Value. The call blocks until the download finishes or fails; on failure the
        /// user sees a message box and gets an empty list.
        /// </summary>
        public static List<string> GetWardCircSecNoList(int StateCode)
        {
            return GetStringListFromUrl("https://reg.gst.gov.in/master/jursd/state/" + StateCode.ToString("D2"));
        }

        /// <summary>
        /// Downloads the URL as text, parses it as JSON and collects the string form of each
        /// element of data[0].n. The response must be an object whose data property is a non-empty
        /// array, and the first element of that array must have an enumerable n property. Any other
        /// shape makes the dynamic access throw, and the catch below handles it.
        /// </summary>
        private static List<string> GetStringListFromUrl(string url)
        {
            List<string> output = new List<string>();
            try
            {
                // The using block disposes the WebClient even when the download or parsing throws;
                // DownloadString holds the calling thread until the response arrives.
                using(var wc = new WebClient())
                {
                    // With no target type, DeserializeObject returns a Newtonsoft JToken tree, and
                    // dynamic lets data[0]["n"] resolve by name at run time rather than compile
                    // time.
                    dynamic res = JsonConvert.DeserializeObject(wc.DownloadString(url));
                    foreach (var item in res.data[0]["n"])
                    {
                        // A JSON string element converts to its bare text without quotes; an
                        // object or array element would come out as JSON text instead.
                        output.Add(item.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                // Every exception, from network errors to an unexpected JSON shape, is reported in
                // a message box and not rethrown. The method then returns whatever was added
                // before the failure, normally an empty list.
                MessageBox.Show(ex.Message);
            }
            return output;
        }

        /// <summary>
        /// Value holds a short code and Text the label shown through ToString. Like every list
        /// below, this is one shared static instance whose items have setters, so changing an
        /// item's Text or Value changes it for every user of the list.
        /// </summary>
        public static IEnumerable<ComboboxItem> BussConstList = new List<ComboboxItem>
            {
                new ComboboxItem(){Text="Foreign Company",Value="FCO"}, 
                new ComboboxItem(){Text="Foreign Limited Liability Partnership",Value="FLL"},
                new ComboboxItem(){Text="Government Department",Value="GOV"},
                new ComboboxItem(){Text="Hindu Undivided Family",Value="HUF"},
                new ComboboxItem(){Text="Limited Liability Partnership",Value="LLP"},
                new ComboboxItem(){Text="Local Authority",Value="LOC"},
                new ComboboxItem(){Text="Others",Value="OTH"},
                new ComboboxItem(){Text="Partnership",Value="PAR"},
                new ComboboxItem(){Text="Private Limited Company",Value="PVT"},
                new ComboboxItem(){Text="Proprietorship",Value="PRO"},
                new ComboboxItem(){Text="Public Limited Company",Value="PUB"},
                new ComboboxItem(){Text="Public Sector Undertaking",Value="PSU"},
                new ComboboxItem(){Text="Society/ Club/ Trust/ AOP",Value="SCT"},
                new ComboboxItem(){Text="Statutory Body",Value="STB"},
                new ComboboxItem(){Text="Unlimited Company",Value="ULC"}
            };

        /// <summary>
        /// Codes are four letters. "Bank Statement" is stored here as BANS, while BankDocUploadType
        /// uses the label itself as the value, so the same label yields different values depending
        /// on the list.
        /// </summary>
        public static IEnumerable<ComboboxItem> DocUploadTypeList = new List<ComboboxItem>
            {
                new ComboboxItem(){Text="Bye-laws of Society",Value="BLOS"},
                new ComboboxItem(){Text="Municipal Khata Copy",Value="CMUK"},
                new ComboboxItem(){Text="Bank Statement",Value="BANS"},
                new ComboboxItem(){Text="Consent Letter",Value="CNLR"},
                new ComboboxItem(){Text="Electricity Bill",Value="ELCB"},
                new ComboboxItem(){Text="Memorandum of Association and Articles of Association",Value="MAAA"},
                new ComboboxItem(){Text="Any other Certificate / document issued by Government",Value="OCGD"},
                new ComboboxItem(){Text="Any other Certificate or record from Govt department",Value="OCRD"},
                new ComboboxItem(){Text="Any other documents",Value="OTHD"},
                new ComboboxItem(){Text="Any supporting documents",Value="OTSD"},
                new ComboboxItem(){Text="Partnership Deed",Value="PARD"},
                new ComboboxItem(){Text="First page of Pass Book",Value="PASB"},
                new ComboboxItem(){Text="Registration Certificate",Value="REGC"},
                new ComboboxItem(){Text="Rent / Lease agreement",Value="RLAT"},
                new ComboboxItem(){Text="Tax Paid Receipt",Value="TAXR"}
            };

        /// <summary>
        /// Holds two choices, each with a four-letter code in Value.
        /// </summary>
        public static IEnumerable<ComboboxItem> AuthSigDocTypeList = new List<ComboboxItem>
            {
                new ComboboxItem(){Text="Letter of Authorisation",Value="LOAU"},
                new ComboboxItem(){Text="Copy of resolution passed by BoD / Managing Committee",Value="CRBC"}
            };

        /// <summary>
        /// Value repeats Text exactly, so the stored value is the full label rather than a short
        /// code as in the other lists.
        /// </summary>
        public static IEnumerable<ComboboxItem> BankDocUploadType = new List<ComboboxItem>
            {
                new ComboboxItem(){Text="Bank Statement",Value="Bank Statement"},
                new ComboboxItem(){Text="First Page of Passbook",Value="First Page of Passbook"}
            };

        /// <summary>
        /// Codes are lower-case, unlike the upper-case codes in the other lists, and plain string
        /// equality against them is case-sensitive.
        /// </summary>
        public static IEnumerable<ComboboxItem> RegTypeList = new List<ComboboxItem>
            {
                new ComboboxItem(){Text="TIN under Value Added Tax",Value="svat"},
                new ComboboxItem(){Text="Central Sales Tax Registration Number",Value="cst"},
                new ComboboxItem(){Text="Entry Tax Registration Number",Value="et"},
                new ComboboxItem(){Text="Entertainment Tax Registration Number",Value="ent"},
                new ComboboxItem(){Text="Hotel and Luxury Tax Registration Number",Value="hlt"},
                new ComboboxItem(){Text="Central Excise Registration Number",Value="ce"},
                new ComboboxItem(){Text="Service Tax Registration Number",Value="svtax"},
                new ComboboxItem(){Text="Corporate Identity Number / Foreign Company Registration Number",Value="cin"},
                new ComboboxItem(){Text="Limited Liability Partnership Identification Number / Foreign Limited Liability Partnership Identification Number",Value="llp"},
                new ComboboxItem(){Text="Importer / Exporter Code Number",Value="iec"},
                new ComboboxItem(){Text="Registration under Duty of Excise on Medicinal and Toilet Preparation Act",Value="mnt"},
                new ComboboxItem(){Text="Others",Value="oth"}
            };

        /// <summary>
        /// Entries are ordered alphabetically by Text, not by code. Values are strings with a
        /// leading zero below 10, matching the D2 format used by GetWardCircSecNoList, while
        /// StateCodeDict and GetDistrictList work with ints.
        /// </summary>
        public static IEnumerable<ComboboxItem> StateList = new List<ComboboxItem>
        {
            new ComboboxItem(){Text="Andhra Pradesh",Value="37"},
            new ComboboxItem(){Text="Arunachal Pradesh",Value="12"},
            new ComboboxItem(){Text="Assam",Value="18"},
            new ComboboxItem(){Text="Bihar",Value="10"},
            new ComboboxItem(){Text="Chandigarh",Value="04"},
            new ComboboxItem(){Text="Chhattisgarh",Value="22"},
            new ComboboxItem(){Text="Dadra and Nagar Haveli",Value="26"},
            new ComboboxItem(){Text="Daman and Diu",Value="25"},
            new ComboboxItem(){Text="Delhi",Value="07"},
            new ComboboxItem(){Text="Goa",Value="30"},
            new ComboboxItem(){Text="Gujarat",Value="24"},
            new ComboboxItem(){Text="Haryana",Value="06"},
            new ComboboxItem(){Text="Himachal Pradesh",Value="02"},
            new ComboboxItem(){Text="Jammu and Kashmir",Value="01"},
            new ComboboxItem(){Text="Jharkhand",Value="20"},
            new ComboboxItem(){Text="Karnataka",Value="29"},
            new ComboboxItem(){Text="Kerala",Value="32"},
            new ComboboxItem(){Text="Lakshadweep",Value="31"},
            new ComboboxItem(){Text="Madhya Pradesh",Value="23"},
            new ComboboxItem(){Text="Maharashtra",Value="27"},
            new ComboboxItem(){Text="Manipur",Value="14"},
            new ComboboxItem(){Text="Meghalaya",Value="17"},
            new ComboboxItem(){Text="Mizoram",Value="15"},
            new ComboboxItem(){Text="Nagaland",Value="13"},
            new ComboboxItem(){Text="Odisha",Value="21"},
            new ComboboxItem(){Text="Puducherry",Value="34"},
            new ComboboxItem(){Text="Punjab",Value="03"},
            new ComboboxItem(){Text="Rajasthan",Value="08"},
            new ComboboxItem(){Text="Sikkim",Value="11"},
            new ComboboxItem(){Text="Tamil Nadu",Value="33"},
            new ComboboxItem(){Text="Telangana",Value="36"},
            new ComboboxItem(){Text="Tripura",Value="16"},
            new ComboboxItem(){Text="Uttar Pradesh",Value="09"},
            new ComboboxItem(){Text="Uttarakhand",Value="05"},
            new ComboboxItem(){Text="West Bengal",Value="19"}
        };

        /// <summary>
        /// Holds five choices, each with a three-letter upper-case code in Value.
        /// </summary>
        public static IEnumerable<ComboboxItem> NaturePremisesList = new List<ComboboxItem>
        {
            new ComboboxItem(){Text="Consent",Value="CON"},
            new ComboboxItem(){Text="Leased",Value="LES"},
            new ComboboxItem(){Text="Own",Value="OWN"},
            new ComboboxItem(){Text="Rented",Value="REN"},
            new ComboboxItem(){Text="Shared",Value="SHA"}
        };

        /// <summary>
        /// Codes are three letters. Others uses OTH, the same code as in BussConstList, so the code
        /// alone does not tell which list a value came from.
        /// </summary>
        public static IEnumerable<ComboboxItem> NatureBusinessList = new List<ComboboxItem>
        {
            new ComboboxItem(){Text="Bonded Warehouse",Value="BWH"},
            new ComboboxItem(){Text="EOU / STP / EHTP",Value="ESE"},
            new ComboboxItem(){Text="Factory / Manufacturing",Value="FMF"},
            new ComboboxItem(){Text="Input Service Distributor (ISD)",Value="ISD"},
            new ComboboxItem(){Text="Leasing Business",Value="LBU"},
            new ComboboxItem(){Text="Office / Sale Office",Value="OSO"},
            new ComboboxItem(){Text="Retail Business",Value="RBU"},
            new ComboboxItem(){Text="Service Provision",Value="SPR"},
            new ComboboxItem(){Text="Service Recipient",Value="SRE"},
            new ComboboxItem(){Text="SEZ",Value="SEZ"},
            new ComboboxItem(){Text="Warehouse / Depot",Value="WHD"},
            new ComboboxItem(){Text="Wholesale Business",Value="WBU"},
            new ComboboxItem(){Text="Works Contract",Value="WCO"},
            new ComboboxItem(){Text="Others",Value="OTH"}
        };

        /// <summary>
        /// Codes are one or two letters, so Current ("C") and Cash Credit ("CC") must be compared
        /// as whole strings, not by prefix.
        /// </summary>
        public static IEnumerable<ComboboxItem> BankAccTypeList = new List<ComboboxItem>
        {
            new ComboboxItem(){Text="Cash Credit",Value="CC"},
            new ComboboxItem(){Text="Current",Value="C"},
            new ComboboxItem(){Text="Savings",Value="S"},
            new ComboboxItem(){Text="Others",Value="O"}

        };

    }
}
