/*
 * Derives Base64 SHA-256 site keys that tie a license either to a machine or to an application
 * name. The machine key hashes the BIOS serial number, read through WMI by the shared identifier
 * helper. That helper returns the first readable value of a property, or an empty string on any
 * failure. When no serial is found a fixed fallback string is hashed instead, so every machine
 * without a serial gets the same key. The CPU-based helpers combine several WMI properties in
 * order of preference using the same helper.
 */
#region Namespace
using System;
using System.Security.Cryptography;
using System.Text;
using System.Management;
#endregion

namespace PrideTor
{
    public static class LicenseKey
    {
        #region SiteKeyGeneration

        /// <summary>
        /// Returns SiteKey by M/C ID
        /// </summary>
        public static string GetServerBoundSiteKey()
        {

            // Identical input always gives an identical key, so the key stays stable across runs
            // as long as the BIOS serial reads the same.
            string id = GetBiosSerialNo();
            if (string.IsNullOrEmpty(id))
                id = "#88EvviTo#88";
            // SHA-256 yields 32 bytes, so the returned string is always 44 Base64 characters.
            using (SHA256 sha256 = SHA256.Create())
            {
                return Convert.ToBase64String(sha256.ComputeHash(Encoding.UTF8.GetBytes(id)));
            }
        }

        /// <summary>
        /// Returns an empty string for null or empty input. Otherwise it hashes the name the same
        /// way as the machine key, so equal names give equal keys on any machine.
        /// </summary>
        public static string GetApplicationBoundSiteKey(string AssemblyName)
        {
            if (String.IsNullOrEmpty(AssemblyName))
                return "";
            using (SHA256 sha256 = SHA256.Create())
            {
                return Convert.ToBase64String(sha256.ComputeHash(Encoding.UTF8.GetBytes(AssemblyName)));
            }
        }

        /// <summary>
        /// Enumerates every instance of the WMI class and keeps the first one whose property can be
        /// read and converted to text. A null property value throws inside the inner try, and the
        /// loop moves on to the next instance. Any WMI failure leaves the result empty, so callers
        /// test for "" rather than catching exceptions.
        /// </summary>
        private static string identifier(string wmiClass, string wmiProperty)
        {
            string result = "";
            try
            {
                System.Management.ManagementClass mc = new System.Management.ManagementClass(wmiClass);
                System.Management.ManagementObjectCollection moc = mc.GetInstances();
                foreach (ManagementObject mo in moc)
                {
                    if (result == "" )
                    {
                        try
                        {
                            result = mo[wmiProperty].ToString();
                            break;
                        }
                        catch { }
                    }
                }

            }
            catch { }
            return result;
        }
        /// <summary>
        /// Tries UniqueId, then ProcessorId, then Name, then Manufacturer, stopping at the first
        /// non-empty value. MaxClockSpeed is appended only when both UniqueId and ProcessorId were
        /// empty. For example, a Name of "X" with a clock speed of "2400" gives "X2400".
        /// </summary>
        private static string cpuId()
        {
            //Uses first CPU identifier available in order of preference
            //Don't get all identifiers, as it is very time consuming
            string retVal = "";
            try
            {
                retVal = identifier("Win32_Processor", "UniqueId");
            }
            catch { }
            if (retVal == "") //If no UniqueID, use ProcessorID
            {
                try
                {
                    retVal = identifier("Win32_Processor", "ProcessorId");
                }
                catch { }
                
                if (retVal == "") //If no ProcessorId, use Name
                {
                    try
                    {
                        retVal = identifier("Win32_Processor", "Name");
                    }
                    catch { }
                    
                    if (retVal == "") //If no Name, use Manufacturer
                    {
                        try
                        {
                            retVal = identifier("Win32_Processor", "Manufacturer");
                        }
                        catch { }
                    }
                    //Add clock speed for extra security
                    try
                    {
                        retVal += identifier("Win32_Processor", "MaxClockSpeed");
                    }catch { }
                }
            }
            return retVal;
        }
        //Return a hardware identifier
        private static string GetBiosSerialNo()
        {
            string uniqueId = "";
            try
            {
                if (String.IsNullOrEmpty(uniqueId))
                    uniqueId = identifier("Win32_BIOS", "SerialNumber");
                else
                    uniqueId += identifier("Win32_BIOS", "SerialNumber");
            }
            catch { }

            return uniqueId;
        }

        /// <summary>
        /// Concatenates the processor UniqueId, ProcessorId, BIOS serial and baseboard serial in
        /// that fixed order. Parts that read as empty add nothing, so "", "BFEB", "S123" and "B9"
        /// give "BFEBS123B9". Changing the order changes the resulting string.
        /// </summary>
        private static string cpuIdNew()
        {
            //Uses first CPU identifier available in order of preference
            //Don't get all identifiers, as it is very time consuming
            string uniqueId = "";
            try
            {
                uniqueId = identifier("Win32_Processor", "UniqueId");
            }
            catch { }

            try
            {
                if (String.IsNullOrEmpty(uniqueId))
                    uniqueId = identifier("Win32_Processor", "ProcessorId");
                else
                    uniqueId += identifier("Win32_Processor", "ProcessorId");
            }
            catch { }

            try
            {
                if (String.IsNullOrEmpty(uniqueId))
                    uniqueId = identifier("Win32_BIOS", "SerialNumber");
                else
                    uniqueId += identifier("Win32_BIOS", "SerialNumber");
            }
            catch { }

            try
            {
                if (String.IsNullOrEmpty(uniqueId))
                    uniqueId = identifier("Win32_BaseBoard", "SerialNumber");
                else
                    uniqueId += identifier("Win32_BaseBoard", "SerialNumber");
            }
            catch { }

            return uniqueId;
        }

        #endregion
    }
}
