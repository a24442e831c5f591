/*
 * Checks license and plugin keys by decrypting Base64 TripleDES text into a fixed-width record and
 * slicing it by position. Characters 0-4 hold a random number, 5-54 the company name, 55-64 an
 * expiry date or version, 65-66 a type code and 67-70 a user count. An optional created date,
 * options and plugin encoding key follow. The two check methods fill the instance properties, and
 * LicenseTypeE and LicenseTypeText translate the code on each read. The static Base64 key and IV
 * fields must be set before any helper runs; CreateTestkey writes the layout that CheckLizenseKey
 * reads.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace BraroTro
{
    public class Decryption
    {
        /// <summary>
        /// Holds the raw key text exactly as passed to the last check call.
        /// </summary>
        public string LicenseKey { get; set; }
        public string CompanyName { get; set; }
        /// <summary>
        /// Set to DateTime.MaxValue by CheckLizenseKey for license types that carry a version
        /// instead of a date.
        /// </summary>
        public DateTime ValidTo { get; private set; }
        /// <summary>
        /// Only assigned for undated license types, from the same field that dated types use for
        /// expiry.
        /// </summary>
        public int VersionNr { get; private set; }
        /// <summary>
        /// The raw two-digit code from characters 65-66. It becomes -1 when the company name does
        /// not match, and 0 after a failed check.
        /// </summary>
        public int LicenseType { get; private set; }
        /// <summary>
        /// Always 0 after CheckPluginKey, and at least 5 after CheckLizenseKey.
        /// </summary>
        public int WebUserCount { get; private set; }
        /// <summary>
        /// The enum ordinals do not equal the stored type codes: LicenseTypeE maps code 5 to Temp,
        /// whose ordinal is 8. Convert LicenseType through LicenseTypeE, never by casting.
        /// LicenseTypeE never returns DataSynchro, eSynK or any later member.
        /// </summary>
        public enum LicenseTypeEnum
        {
            Invalid = 0, None, Test, FullOld,
            Free, Enterprise, Standard, Engine,
            Temp, TempStandard, TempEngine,
            Designer, TempDesigner, Workform, TempWorkform,
            WebApi, TempWebApi,
            MobileForms, TempMobileForms,
            Runtime,
            DataSynchro, eSynK,
            // Namen, die 006 abfragt: kein Schlüssel wird auf sie abgebildet
            WorkflowEnterpriseEngine, WorkflowEnterpriseDistribution, WorkflowEngine, WorkflowDesigner, WorkformDesigner,
            WorkflowMobileForm, WorkflowMonitor, Tempkey, AxaptaConnector, SageXrmConnector, SowaConnector, WhmEngine,
            // Namen, die 004 abfragt: kein Schlüssel wird auf sie abgebildet
            WebForm, Full, DesignerWF2017, WorkformWF2017, EngineWF2017, SmallDesigner, Serverengine, Enginewartung, ResellerLicense,
            BaseLicense, OfflineLicense, ProfessionalLicense, DatahouseLicense, WorkOrderLicense, PlaceholderLicense,
            BPCloud2019, BPRest, NotInitialized, Revoked, WorkflowForms, BasicForms, WorkflowFormsMobile, BasicFormsMobile, MobileWFC, MobileWFCTester
        }
        /// <summary>
        /// Display label for the raw code; -1, codes 17 to 20 and codes 23 and above fall to the
        /// default label.
        /// </summary>
        public string LicenseTypeText
        {
            get
            {
                switch (this.LicenseType)
                {
                    case 0:
                        return "keine";
                    case 1:
                        return "Testlizenz";
                    case 2:
                        return "Vollversion";
                    case 3:
                        return "Free";
                    case 4:
                        return "Enterprise";
                    case 5:
                        return "Enterprise (Temp)";
                    case 6:
                        return "Standard";
                    case 7:
                        return "Standard (Temp)";
                    case 8:
                        return "Engine";
                    case 9:
                        return "Engine (Temp)";
                    case 10:
                        return "Designer";
                    case 11:
                        return "Designer (Temp)";
                    case 12:
                        return "Workform";
                    case 13:
                        return "Workform (Temp)";
                    case 14:
                        return "WebApi";
                    case 15:
                        return "WebApi (Temp)";
                    case 16:
                        return "Runtime";
                    case 21:
                        return "MobileForms";
                    case 22:
                        return "MobileForms (Temp)";
                    default:
                        return "ungültig";
                }
            }
        }
        /// <summary>
        /// Maps the raw code to the enum. For example, 21 gives MobileForms, while -1 and every
        /// unlisted code give Invalid.
        /// </summary>
        public LicenseTypeEnum LicenseTypeE
        {
            get
            {
                switch (this.LicenseType)
                {
                    case 0:
                        return LicenseTypeEnum.None;
                    case 1:
                        return LicenseTypeEnum.Test;
                    case 2:
                        return LicenseTypeEnum.FullOld;
                    case 3:
                        return LicenseTypeEnum.Free;
                    case 4:
                        return LicenseTypeEnum.Enterprise;
                    case 5:
                        return LicenseTypeEnum.Temp;
                    case 6:
                        return LicenseTypeEnum.Standard;
                    case 7:
                        return LicenseTypeEnum.TempStandard;
                    case 8:
                        return LicenseTypeEnum.Engine;
                    case 9:
                        return LicenseTypeEnum.TempEngine;
                    case 10:
                        return LicenseTypeEnum.Designer;
                    case 11:
                        return LicenseTypeEnum.TempDesigner;
                    case 12:
                        return LicenseTypeEnum.Workform;
                    case 13:
                        return LicenseTypeEnum.TempWorkform;
                    case 14:
                        return LicenseTypeEnum.WebApi;
                    case 15:
                        return LicenseTypeEnum.TempWebApi;
                    case 16:
                        return LicenseTypeEnum.Runtime;
                    case 21:
                        return LicenseTypeEnum.MobileForms;
                    case 22:
                        return LicenseTypeEnum.TempMobileForms;
                    default:
                        return LicenseTypeEnum.Invalid;
                }
            }
        }
        /// <summary>
        /// Stays null unless the decrypted record is at least 81 characters long.
        /// </summary>
        public DateTime? CreatedDate { get; private set; }
        public string Options { get; private set; }
        /// <summary>
        /// Only CheckPluginKey sets it, and only from records of at least 115 characters.
        /// </summary>
        public string PluginEncodingKey { get; private set; }
        /// <summary>
        /// Base64 key and IV pairs shared by the static helpers: the sy pair decrypts and creates
        /// license keys, the cc pair serves CommEncrypt and CommDecrypt, and wpKey decrypts plugin
        /// keys with an IV supplied per call.
        /// </summary>
        public static string cmKey;
        public static string cmIv;
        public static string ccKey;
        public static string ccIv;
        public static string sxKey;
        public static string sxIv;
        public static string syKey;
        public static string syIv;
        public static string wxKey;
        public static string wxIv;
        public static string wpKey;
        public static string wpIv;

        public Decryption()
		{
        }

        /// <summary>
        /// Überprüft den übergebenen Schlüssel bezüglich des erwarteten CompanyNames
        /// </summary>
        /// <param name="LicenseKey"></param>
        /// <param name="CompanyNameCompare"></param>
        public void CheckLizenseKey(string LicenseKey, string CompanyNameCompare)
        {
            // The suffix is exactly six characters, so "Acme - DEV" compares as "Acme".
            if (CompanyNameCompare.EndsWith(" - DEV"))
            {
                CompanyNameCompare = CompanyNameCompare.Substring(0, CompanyNameCompare.Length - 6);
            }
            // Matches the 50-character name field, so a 60-character name is compared on its first
            // 50 characters, just as CreateTestkey stores it.
            if (CompanyNameCompare.Length > 50)
            {
                CompanyNameCompare = CompanyNameCompare.Substring(0, 50);
            }

            this.LicenseKey = LicenseKey;
            if (LicenseKey == string.Empty)
            {
                LicenseType = 0;
            }
            try
            {
                // Bad Base64 or a wrong key throws here; the catch resets the type and rethrows.
                string Decrypted = DecryptString(LicenseKey);
                // Trim removes the padding spaces that fill the name field.
                this.CompanyName = Decrypted.Substring(5, 50).Trim();
                LicenseType = Convert.ToInt32(Decrypted.Substring(65, 2));
                // The comparison ignores case, and a key whose company is "testkey" passes for any
                // company. A mismatch sets -1, which LicenseTypeE reports as Invalid, yet the
                // remaining fields are still parsed.
                if (this.CompanyName.ToLower() != CompanyNameCompare.ToLower() && this.CompanyName.ToLower() != "testkey")
                {
                    LicenseType = -1;
                }

                string sValid = Decrypted.Substring(55, 10);
                // For these types the field is an exact yyyy-MM-dd date, and ParseExact throws on
                // any other text. Types outside this list, such as FullOld, Free, Runtime, None
                // and Invalid, never expire and carry a version number in the field.
                if (LicenseTypeE == LicenseTypeEnum.Test 
                    || LicenseTypeE == LicenseTypeEnum.Enterprise || LicenseTypeE == LicenseTypeEnum.Standard
                    || LicenseTypeE == LicenseTypeEnum.Temp || LicenseTypeE == LicenseTypeEnum.TempStandard
                    || LicenseTypeE == LicenseTypeEnum.Engine || LicenseTypeE == LicenseTypeEnum.TempEngine
                    || LicenseTypeE == LicenseTypeEnum.Designer || LicenseTypeE == LicenseTypeEnum.TempDesigner
                    || LicenseTypeE == LicenseTypeEnum.Workform || LicenseTypeE == LicenseTypeEnum.TempWorkform
                    || LicenseTypeE == LicenseTypeEnum.WebApi || LicenseTypeE == LicenseTypeEnum.TempWebApi
                    || LicenseTypeE == LicenseTypeEnum.MobileForms || LicenseTypeE == LicenseTypeEnum.TempMobileForms)
                {
                    this.ValidTo = DateTime.ParseExact(sValid, "yyyy-MM-dd", null);
                }
                else
                {
                    this.ValidTo = DateTime.MaxValue;
                    this.VersionNr = sValid.GetInteger();
                }

                // A four-digit count where 0000 is read as 5 users.
                this.WebUserCount = Convert.ToInt32(Decrypted.Substring(67, 4));
                // only if lizence from <= thinBPM 2.0 is validated
                if (this.WebUserCount == 0)
                {
                    this.WebUserCount = 5;
                }
                // These length checks let shorter records without a created date or options still
                // pass.
                if (Decrypted.Length >= 81)
                {
                    string s = Decrypted.Substring(71, 10);
                    CreatedDate = DateTime.ParseExact(s, "yyyy-MM-dd", null);
                }
                if (Decrypted.Length >= 91)
                {
                    Options = Decrypted.Substring(81, 10).Trim();
                }
            }
            catch
            {
                this.LicenseType = 0;
                throw;
            }
        }

        /// <summary>
        /// Reads the same layout as CheckLizenseKey but with the plugin key and a caller-supplied
        /// IV. There is no 50-character truncation and no testkey exemption, and the method returns
        /// false instead of throwing. It returns true even when the company mismatched, so callers
        /// must also check LicenseType for -1.
        /// </summary>
        public bool CheckPluginKey(string LicenseKey, string CompanyNameCompare, string InitVector)
        {
            if (CompanyNameCompare.EndsWith(" - DEV"))
            {
                CompanyNameCompare = CompanyNameCompare.Substring(0, CompanyNameCompare.Length - 6);
            }
            
            this.LicenseKey = LicenseKey;
            if (LicenseKey == string.Empty)
            {
                LicenseType = 0;
            }
            try
            {
                string Decrypted = PluginKeyDecrypt(LicenseKey, InitVector);
                this.CompanyName = Decrypted.Substring(5, 50).Trim();
                LicenseType = Convert.ToInt32(Decrypted.Substring(65, 2));
                if (this.CompanyName.ToLower() != CompanyNameCompare.ToLower())
                {
                    LicenseType = -1;
                }

                string sValid = Decrypted.Substring(55, 10);
                // The field is parsed as a date for every type code here.
                this.ValidTo = DateTime.ParseExact(sValid, "yyyy-MM-dd", null);

                this.WebUserCount = 0;

                if (Decrypted.Length >= 81)
                {
                    string s = Decrypted.Substring(71, 10);
                    CreatedDate = DateTime.ParseExact(s, "yyyy-MM-dd", null);
                }
                if (Decrypted.Length >= 91)
                {
                    Options = Decrypted.Substring(81, 10).Trim();
                }
                if (Decrypted.Length >= 115)
                {
                    // The plugin encoding key occupies 24 characters starting at position 91.
                    PluginEncodingKey = Decrypted.Substring(91, 24).Trim();
                }
                return true;
            }
            catch
            {
                this.LicenseType = 0;
                return false;
            }
        }

		/// <summary>
		/// Decrypts with the sy pair, the same pair CreateTestkey encrypts with, and returns the
		/// UTF-8 text.
		/// </summary>
		public static string DecryptString(string KeyString)
		{
			UTF8Encoding utfEnc = new UTF8Encoding();
			byte[] byteKey = Convert.FromBase64String(syKey);
			byte[] byteInitVector = Convert.FromBase64String(syIv);
			var provider = new TripleDESCryptoServiceProvider();
			provider.Key = byteKey;
			provider.IV = byteInitVector;
			provider.Mode = CipherMode.CBC;
			provider.Padding = PaddingMode.PKCS7;
			var unencodedBytes = Convert.FromBase64String(KeyString);
			byte[] transformedByte;

			try
			{
				transformedByte = provider.CreateDecryptor().TransformFinalBlock(unencodedBytes, 0, unencodedBytes.Length);
			}
			finally
			{
				provider.Clear();
			}
			return utfEnc.GetString(transformedByte);
		}
        #region Testkeys erstellen
        /// <summary>
        /// Testkey, der 30 Tage gültig ist
        /// </summary>
        /// <param name="CompanyName"></param>
        /// <returns></returns>
        public static string CreateTestkey(string CompanyName)
        {
            // Delegates with the maximum of 30 days.
            return CreateTestkey(CompanyName, 30);
        }
        /// <summary>
        /// Testkey mit einstellbarer Gültigkeitsdauer
        /// </summary>
        /// <param name="CompanyName">Name der Firma</param>
        /// <param name="Days">Gültigkeitsdauer des Schlüssels</param>
        /// <returns></returns>
        public static string CreateTestkey(string CompanyName, int Days)
        {
            // Next has an exclusive upper bound, so the prefix is 10000 to 99998, always five
            // digits, which keeps the company name at index 5.
            Random rn = new Random();
            string key = rn.Next(10000, 99999).ToString();
            // Pads or truncates the name to exactly 50 characters to fill its field.
            if (CompanyName.Length < 50)
            {
                CompanyName = CompanyName.PadRight(50);
            }
            else if (CompanyName.Length > 50)
            {
                CompanyName = CompanyName.Substring(0, 50);
            }
            key += CompanyName;

            // Values above 30 are capped; smaller values, including zero or negative ones, pass
            // through unchanged.
            if (Days > 30)
            {
                Days = 30;
            }
            // Expiry is the local date today plus Days.
            DateTime dtTill = DateTime.Now.Date.AddDays(Days);
            key += dtTill.ToString("yyyy-MM-dd");
            // Type code 01 maps to Test, a dated type, so CheckLizenseKey parses the expiry field
            // as a date.
            key += "01"; // Lizenztyp 1=test, 2=vollversion, 3=Free, 4=Enterprise
            key += "0001"; // Anzahl Web-Benutzer
            // The record is now 81 characters, so CheckLizenseKey sets CreatedDate but not
            // Options. With ASCII text it encrypts to 88 bytes, which is 120 Base64 characters.
            key += DateTime.Now.Date.ToString("yyyy-MM-dd"); // createdDate
            byte[] byteKey = Convert.FromBase64String(syKey);
            byte[] byteInitVector = Convert.FromBase64String(syIv);
            var provider = new TripleDESCryptoServiceProvider();
            provider.Key = byteKey;
            provider.IV = byteInitVector;
            provider.Mode = CipherMode.CBC;
            provider.Padding = PaddingMode.PKCS7;
            var unencodedBytes = new UTF8Encoding().GetBytes(key);
            byte[] transformedByte;
            try
            {
                transformedByte = provider.CreateEncryptor().TransformFinalBlock(unencodedBytes, 0, unencodedBytes.Length);
            }
            finally
            {
                provider.Clear();
            }
            return Convert.ToBase64String(transformedByte);
        }

        /// <summary>
        /// Verschlüsselt den übergebenen Wert wie sein 11.05.2010
        /// </summary>
        /// <param name="Data"></param>
        /// <returns></returns>
        public static string CommEncrypt(string Data)
        {
            UTF8Encoding utfEnc = new UTF8Encoding();
            byte[] byteKey = Convert.FromBase64String(ccKey);
            byte[] byteInitVector = Convert.FromBase64String(ccIv);
            var provider = new TripleDESCryptoServiceProvider();
            provider.Key = byteKey;
            provider.IV = byteInitVector;
            provider.Mode = CipherMode.CBC;
            provider.Padding = PaddingMode.PKCS7;
            var unencodedBytes = utfEnc.GetBytes(Data);
            byte[] transformedByte;
            try
            {
                transformedByte = provider.CreateEncryptor().TransformFinalBlock(unencodedBytes, 0, unencodedBytes.Length);
            }
            finally
            {
                provider.Clear();
            }
            return Convert.ToBase64String(transformedByte);
        }

        /// <summary>
        /// Entschlüsselt den übergebenen Wert wie sein 11.05.2010
        /// </summary>
        /// <param name="Data"></param>
        /// <returns></returns>
        public static string CommDecrypt(string Data)
        {
            UTF8Encoding utfEnc = new UTF8Encoding();
            byte[] byteKey = Convert.FromBase64String(ccKey);
            byte[] byteInitVector = Convert.FromBase64String(ccIv);
            var provider = new TripleDESCryptoServiceProvider();
            provider.Key = byteKey;
            provider.IV = byteInitVector;
            provider.Mode = CipherMode.CBC;
            provider.Padding = PaddingMode.PKCS7;
            var unencodedBytes = Convert.FromBase64String(Data);
            byte[] transformedByte;
            try
            {
                transformedByte = provider.CreateDecryptor().TransformFinalBlock(unencodedBytes, 0, unencodedBytes.Length);
            }
            finally
            {
                provider.Clear();
            }
            return utfEnc.GetString(transformedByte);
        }
        #endregion

        #region Plugin
        /// <summary>
        /// The key is fixed in wpKey and the IV comes from the caller, so a plugin key decrypts
        /// only with the IV it was encrypted with.
        /// </summary>
        public static string PluginKeyDecrypt(string KeyString, string initVector)
        {
            UTF8Encoding utfEnc = new UTF8Encoding();
            byte[] byteKey = Convert.FromBase64String(wpKey);
            byte[] byteInitVector = Convert.FromBase64String(initVector);
            var provider = new TripleDESCryptoServiceProvider();
            provider.Key = byteKey;
            provider.IV = byteInitVector;
            provider.Mode = CipherMode.CBC;
            provider.Padding = PaddingMode.PKCS7;
            var unencodedBytes = Convert.FromBase64String(KeyString);
            byte[] transformedByte;

            try
            {
                transformedByte = provider.CreateDecryptor().TransformFinalBlock(unencodedBytes, 0, unencodedBytes.Length);
            }
            finally
            {
                provider.Clear();
            }
            return utfEnc.GetString(transformedByte);
        }
        #endregion
    }
}
