/*
 * Gives the application typed settings on top of BaseAppSettings. Default reads the config file
 * beside the running executable and also names a copy under \Application\TPD\ that Save writes as
 * well. Each getter reads its key through GetKeyDefault or the indexer, which store the default in
 * memory when the key is missing, so a later Save writes those defaults out. The TOD key is kept
 * Triple DES encrypted under a key built from a constant prefix and Global.GetRegDeviceID(), and a
 * plaintext TODKey entry is converted and saved on first read. Setters change only memory until
 * Save.
 */
using System;
using NorleRio;
using System.Runtime;

namespace Tundra
{
    internal class MyAppSettings : NorleRio.BaseAppSettings
    {
        /// <summary>
        /// Created when the class is first used. Only the file name of the executing assembly is
        /// kept, so a CodeBase ending in TPD.exe gives \Application\TPD\TPD.exe.config.
        /// </summary>
        private static MyAppSettings defaultInstance =
            new MyAppSettings(null, @"\Application\TPD\" + System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase) + ".config");
        public static MyAppSettings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// Calls the base default constructor, which reads the config beside the executable and
        /// sets no device copy.
        /// </summary>
        public MyAppSettings() {}
        public MyAppSettings(string path) : base(path)
        {
        }

        public MyAppSettings(string path, string appPath) : base(path, appPath)
        {
        }
        
        // URL to TPD service 
        public string URL
        {
            // Used, and stored, only when the key is missing.
            get { return this.GetKeyDefault("URL", "https://apps.carrier.example/tpd/ws/"); }
            set { this.ChangeKey("URL", value); }
        }
        
        // URL for TOD service
        public string TODurl
        {
            get { return this.GetKeyDefault("TODurl", "https://apps.carrier.example/tod/ws/"); }
            set { this.ChangeKey("TODurl", value); }
        }
        
        // Is GRPS enabled?
        public bool GPRSEnabled
        {
            // Only a stored value equal to "true", ignoring case, reads as true; text such as "1"
            // or "yes" reads as false.
            get { return this.GetKeyDefault("GPRSEnabled", false); }
            set { this.ChangeKey("GPRSEnabled", value); }
        }
        
        // Has commission been performed?
        public bool Commissioned
        {
            get { return this.GetKeyDefault("Commissioned", false); }
            set { this.ChangeKey("Commissioned", value); }
        }

        // Encryption/Decryption
        public static string Encrypt(string toEncrypt, bool useHashing)
        {
            System.Byte[] keyArray;
            System.Byte[] toEncryptArray = System.Text.UTF8Encoding.UTF8.GetBytes(toEncrypt);
            string key = String.Format("KEY_PREFIX_PLACEHOLDER{0}", Global.GetRegDeviceID());

            if (useHashing) 
            {
                var md5CryptoServiceProvider = new System.Security.Cryptography.MD5CryptoServiceProvider();
                keyArray = md5CryptoServiceProvider.ComputeHash(System.Text.UTF8Encoding.UTF8.GetBytes(key));
                md5CryptoServiceProvider.Clear();
            } else 
            {                
                keyArray = System.Text.UTF8Encoding.UTF8.GetBytes(key);
            }

            var tDes = new System.Security.Cryptography.TripleDESCryptoServiceProvider();
            tDes.Key = keyArray;
            tDes.Mode = System.Security.Cryptography.CipherMode.ECB;
            tDes.Padding = System.Security.Cryptography.PaddingMode.PKCS7;

            System.Security.Cryptography.ICryptoTransform cTransform = tDes.CreateEncryptor();
            byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
            tDes.Clear();            
            return System.Convert.ToBase64String(resultArray, 0, resultArray.Length);
        }

        /// <summary>
        /// Mirrors Encrypt. Any failure, such as bad Base64, a different device ID, or an empty
        /// cipher, returns an empty string.
        /// </summary>
        public static string Decrypt(string cipherString, bool useHashing)
        {
            string result = string.Empty;
            try
            {
                System.Byte[] keyArray;
                System.Byte[] toEncryptArray = System.Convert.FromBase64String(cipherString);
                string key = String.Format("KEY_PREFIX_PLACEHOLDER{0}", Global.GetRegDeviceID());

                if (useHashing)
                {
                    var md5CryptoServiceProvider = new System.Security.Cryptography.MD5CryptoServiceProvider();
                    keyArray = md5CryptoServiceProvider.ComputeHash(System.Text.UTF8Encoding.UTF8.GetBytes(key));
                    md5CryptoServiceProvider.Clear();
                }
                else
                {
                    keyArray = System.Text.UTF8Encoding.UTF8.GetBytes(key);
                }

                var tDes = new System.Security.Cryptography.TripleDESCryptoServiceProvider();
                tDes.Key = keyArray;
                tDes.Mode = System.Security.Cryptography.CipherMode.ECB;
                tDes.Padding = System.Security.Cryptography.PaddingMode.PKCS7;

                System.Security.Cryptography.ICryptoTransform cTransform = tDes.CreateDecryptor();
                byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
                tDes.Clear();
                result = System.Text.Encoding.UTF8.GetString(resultArray, 0, resultArray.Length);
            }
            catch
            {
            }
            return result;
        }

        public string TODKey
        {
            get
            {
                // The encrypted value is stored before the plaintext key is removed, and Save then
                // writes both files without the plaintext.
                if (this.ContainsKey("TODKey"))
                {
                    this.ChangeKey("TODKeyEnc", Encrypt(this["TODKey"], true));
                    this.RemoveKey("TODKey");
                    this.Save();
                }
                string cipher = this.GetKeyDefault("TODKeyEnc", string.Empty);
                return Decrypt(cipher, true);
            }
            // Only updates memory; Save has to be called to keep it.
            set { this.ChangeKey("TODKeyEnc", Encrypt(value, true)); }
        }
        
        // Last time a check for update was attempted
        public DateTime LastCheckForUpdate
        {
            // A missing key makes GetKey store "", the parse fails, and MinValue is stored as a
            // DateTime and returned. The default matters only when parsing fails, never when a
            // stored date parses.
            get { return this.GetKeyDefault("LastCheckForUpdate", DateTime.MinValue); }
            set { this.ChangeKey("LastCheckForUpdate", value); }
        }
        
        // Shipper Account Number/Contract Code
        public string Contract
        {
            // A missing key returns "" and also stores it, the same as the other indexer-based
            // properties.
            get { return this["Contract"]; }
            set { this["Contract"] = value; }
        }
        
        // Current Loop Id
        public string LoopId
        {
            get { return this["LoopId"]; }
            set { this["LoopId"] = value; }
        }
        
        // Key to generate Stop numbers
        public int StopKey
        {
            // An unparsable stored value returns 1 but stays stored as it is.
            get { return this.GetKeyDefault("StopKey", 1); }
            set { this.ChangeKey("StopKey", value); }
        }
        
        // Retention value
        public int Retention
        {
            get { return this.GetKeyDefault("Retention", 0); }
            set { this.ChangeKey("Retention", value); }
        }
        
        public string Connection
        {
            get { return this["Connection"]; }
            set { this["Connection"] = value; }
        }

        // Language code for the application
        public Global.LanguageCodes LanguageCode
        {
            // Stored as an integer and cast back, so any stored number converts even if it names
            // no LanguageCodes member.
            get { return (Global.LanguageCodes)this.GetKeyDefault("LanguageCode", (int)Global.LanguageCodes.ENGLISH); }
            set { this.ChangeKey("LanguageCode", (int)value); }
        }

        // Country code for the application
        public string CountryCode
        {
            get { return this.GetKeyDefault("CountryCode", ""); }
            set { this.ChangeKey("CountryCode", value); }
        }
        public Global.PostalRegions PostalRegion
        {
            // Stored and read as an integer in the same way as LanguageCode.
            get { return (Global.PostalRegions)this.GetKeyDefault("PostalRegion", (int)Global.PostalRegions.OPTIONAL); }
            set { this.ChangeKey("PostalRegion", (int)value); }
        }

        // Currency for the application
        public string Currency
        {
            get { return this.GetKeyDefault("Currency", ""); }
            set { this.ChangeKey("Currency", value); }
        }
        public bool ProvRequired
        {
            get { return this.GetKeyDefault("ProvRequired", false); }
            set { this.ChangeKey("ProvRequired", value); }
        }
        public string DefProvince
        {
            get { return this.GetKeyDefault("DefProvince", ""); }
            set { this.ChangeKey("DefProvince", value); }
        }

        public string DefCity
        {
            get { return this["DefCity"]; }
            set { this["DefCity"] = value; }
        }
    }
}
