using System;
using System.Xml;
using System.Text;
using System.Collections;
using System.IO;
using System.Reflection;

namespace NorleRio
{
    /// <summary>
    /// provides simplistic access to application settings
    /// </summary>
    public abstract class BaseAppSettings
    {
        // holds application settings from config file
        private Hashtable _list;
        private string _filePath;

        private string _CEAppFilePath = string.Empty;

        /// <summary>
        /// default constructor
        /// </summary>
        public BaseAppSettings()
        {
            ReadConfig(null);
        }
        
        public BaseAppSettings(string path)
        {
            ReadConfig(path);
        }

        public BaseAppSettings(string path, string appPath)
        {
            ReadConfig(path, appPath);
        }

        // The program's file as the device names it: Mono takes a program started by its device
        // path (\application\tpd\TPD.exe) as relative to the current folder.
        public static string ExePath()
        {
            string exe = System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase;
            return exe.IndexOf('\\') >= 0 ? exe.Substring(exe.IndexOf('\\')) : new Uri(exe).LocalPath;
        }

        private void ReadConfig(string filePath)
        {
            ReadConfig(filePath, null);
        }

        private void ReadConfig(string filePath, string appPath)
        {

            string coreFilePath;
            _list = new Hashtable();

            coreFilePath = ExePath() + ".config";

            if (filePath == null)
            {
                filePath = coreFilePath;
            }
            _filePath = filePath;

            if (appPath != null)
            {
                _CEAppFilePath = appPath;
            }


            _list.Clear();

            if (File.Exists(filePath))
            {
                XmlTextReader read = new XmlTextReader(filePath);
                read.XmlResolver = null;
                try
                {
                    while (read.Read())
                    {
                        if (read.NodeType == XmlNodeType.Element &&
                            read.Name == "add")
                        {
                            // verify this is an 'add' node, then parse the key/value pairs
                            _list[read.GetAttribute("key")] = read.GetAttribute("value");
                        }
                    }
                    read.Close();
                }
                catch (Exception err)
                {
                    string msg = err.Message;
                    try
                    {
                        read.Close();
                        System.IO.File.Delete(filePath);
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// sets the value for the key to in-memory settings
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public void ChangeKey(string key, object value)
        {
            _list[key] = value;
        }

        /// <summary>
        /// removes a key/value from in-memory settings
        /// </summary>
        /// <param name="key"></param>
        public void RemoveKey(string key)
        {
            _list.Remove(key);
        }

        /// <summary>
        /// verifies key is known
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public bool ContainsKey(string key)
        {
            return _list.ContainsKey(key);
        }

        /// <summary>
        /// gets the value of the key, or, if not found,
        /// sets the specified default value to the key
        /// </summary>
        /// <param name="key"></param>
        /// <param name="defValue"></param>
        /// <returns></returns>
        public string GetKeyDefault(string key, string defValue)
        {
            object value = _list[key];
            if (value == null)
            {
                this.ChangeKey(key, defValue);
                return defValue;
            }
            else
                return value.ToString();
        }

        /// <summary>
        /// gets the value of the key as boolean, or if not found,
        /// sets the specified default value to the key
        /// </summary>
        /// <param name="key"></param>
        /// <param name="defValue"></param>
        /// <returns></returns>
        public bool GetKeyDefault(string key, bool defValue)
        {
            bool ret = false;
            try
            {
                string val = (defValue) ? "True" : "False";
                ret = (this.GetKeyDefault(key, val).ToLower() == "true") ? true : false;
            }
            catch
            {
                this.ChangeKey(key, defValue);
                ret = defValue;
            }
            return ret;
        }

        /// <summary>
        /// gets the value of the key as DateTime, or if not found
        /// sets the specified default value to the key
        /// </summary>
        /// <param name="key"></param>
        /// <param name="defValue"></param>
        /// <returns></returns>
        public DateTime GetKeyDefault(string key, DateTime defValue)
        {
            DateTime ret = DateTime.MinValue;
            try
            {
                ret = DateTime.Parse(this.GetKey(key));
            }
            catch
            {
                this.ChangeKey(key, defValue);
                ret = defValue;
            }
            return ret;
        }

        /// <summary>
        /// gets the string value of the key or empty string if key not found
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public string GetKey(string key)
        {
            return this.GetKeyDefault(key, string.Empty);
        }

        public int GetKeyInt(string key)
        {
            int value = 0;
            try { value = Convert.ToInt32(this.GetKeyDefault(key, "0")); }
            catch { }
            return value;
        }

        public Int64 GetKeyInt64(string key)
        {
            Int64 value = 0;
            try { value = Convert.ToInt64(this.GetKeyDefault(key, "0")); }
            catch { }
            return value;
        }

        public DateTime GetKeyDateTime(string key)
        {
            DateTime value = DateTime.MinValue;
            try { value = DateTime.ParseExact(this.GetKey(key), "yyMMdd_HHmmss", null); }
            catch { }
            return value;
        }

        /// <summary>
        /// gets the integer value of the key or default if not found
        /// </summary>
        /// <param name="key"></param>
        /// <param name="defValue"></param>
        /// <returns></returns>
        public int GetKeyDefault(string key, int defValue)
        {
            int value = defValue;
            try { value = Convert.ToInt32(this.GetKeyDefault(key, defValue.ToString())); }
            catch { }
            return value;
        }

        /// <summary>
        /// gets the double value of the key or default if not found
        /// </summary>
        /// <param name="key"></param>
        /// <param name="defValue"></param>
        /// <returns></returns>
        public double GetKeyDefault(string key, double defValue)
        {
            double value = defValue;
            try { value = Convert.ToDouble(this.GetKeyDefault(key, defValue.ToString())); }
            catch { }
            return value;
        }

        /// <summary>
        /// writes out the config file
        /// </summary>
        /// <param name="filePath"></param>
        private void WriteConfig(string filePath)
        {
            using (StreamWriter write = File.CreateText(filePath))
            {
                write.WriteLine("<configuration>");
                write.WriteLine("\t<appSettings>");
                System.Collections.IDictionaryEnumerator
                    enumr = _list.GetEnumerator();
                while (enumr.MoveNext())
                {
                    write.WriteLine("\t\t<add key=\"{0}\" value=\"{1}\" />",
                        System.Security.SecurityElement.Escape(enumr.Key.ToString()),
                        System.Security.SecurityElement.Escape(Convert.ToString(enumr.Value)));
                }

                write.WriteLine("\t</appSettings>");
                write.WriteLine("</configuration>");
                write.Close();
            }
        }

        /// <summary>
        /// whomever wants to can manually commit settings
        /// </summary>
        public void Save()
        {
            this.WriteConfig(_filePath);

            // copy to Directory, when a device target was given
            if (_CEAppFilePath.Length > 0)
            {
                System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(_CEAppFilePath));

                // write file to target on device
                this.WriteConfig(_CEAppFilePath);
            }
        }

        /// <summary>
        /// provides simple access to application settings
        /// </summary>
        public string this[string propertyName]
        {
            get { return this.GetKeyDefault(propertyName, string.Empty); }
            set { this.ChangeKey(propertyName, value); }
        }

        public string ToBase64(string value)
        {
            String ret;
            Byte[] dataBuffer = new UTF8Encoding().GetBytes(value);
            ret = System.Convert.ToBase64String(dataBuffer);
            return ret;
        }
        public string FromBase64(string base64)
        {
            string ret = string.Empty;
            if (base64.Length > 0)
            {
                try
                {
                    Byte[] binaryData = System.Convert.FromBase64String(base64);
                    ret = System.Text.Encoding.UTF8.GetString(binaryData, 0, binaryData.Length);
                } catch { }
            }
            return ret;
        }
    }
}
