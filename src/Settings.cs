/*
 * Keeps the user's connection settings in an XML file under the roaming application data folder
 * and exposes them as static properties. The static constructor loads the file once, on first use;
 * if the file cannot be read the values start empty, and if it does not exist an empty file is
 * written. Setters change only the in-memory copy, so Save must be called to persist them. The
 * password is stored DPAPI-encrypted for the current Windows user, as Base64.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;
namespace ppw
{
    public class Settings
    {
        private static string settingsFile;
        private static XmlSerializer settingsSerializer;

        /// <summary>
        /// Settings folder; the static constructor sets it before building settingsFile from it.
        /// </summary>
        public static string Path;

        /// <summary>
        /// On a corrupt or unreadable file the values start empty, but the file stays as it is
        /// until the next Save overwrites it.
        /// </summary>
        static Settings()
        {
            settingsSerializer = new XmlSerializer(typeof(SettingsData));
            settings = new SettingsData();
            Path = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), "Sample Vendor");
            settingsFile = System.IO.Path.Combine(Settings.Path, "ppw.xml");
            if (File.Exists(settingsFile))
                try
                {
                    using (Stream stream = File.OpenRead(settingsFile))
                    {
                        settings = (SettingsData)settingsSerializer.Deserialize(stream);
                    }
                }
                catch
                {
                    settings = new SettingsData();
                }
            else
            {
                settings = new SettingsData();
                Save();
            }
        }

        /// <summary>
        /// Creates the folder if needed and overwrites the whole file with the current values.
        /// </summary>
        public static void Save()
        {
            EnsureSettingsDirectory();
            using (FileStream f = File.Create(settingsFile))
            {
                settingsSerializer.Serialize(f, settings);
            }
        }

        public static void EnsureSettingsDirectory()
        {
            DirectoryInfo xFolder = new DirectoryInfo(Settings.Path);
            if (!xFolder.Exists)
                xFolder.Create();
        }

        private static SettingsData settings;

        public static string Username
        {
            get { return settings.Username; }
            set
            {
                settings.Username = value;
            }
        }

        // Kept encrypted for the current user; a password saved in plain text before is read as it is.
        public static string Password
        {
            // A stored value that is not valid Base64, or that cannot be decrypted for this
            // Windows user, throws and is returned as stored; a null stored value also lands in
            // the catch and comes back as null.
            get
            {
                try
                {
                    return Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(settings.Password), null, DataProtectionScope.CurrentUser));
                }
                catch
                {
                    return settings.Password;
                }
            }
            set
            {
                // Null is stored as null. Any other value, even an empty one, is encrypted, so
                // saving an empty password still writes a non-empty Base64 string.
                settings.Password = value == null ? null : Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(value), null, DataProtectionScope.CurrentUser));
            }
        }

        public static string Start
        {
            get { return settings.Start; }
            set
            {
                settings.Start = value;
            }
        }

        public static string Url
        {
            get { return settings.Url; }
            set
            {
                settings.Url = value;
            }
        }

        
        public static string Cmp
        {
            get { return settings.Cmp; }
            set
            {
                settings.Cmp = value;
            }
        }
        
        /// <summary>
        /// Shape of the XML file; XmlSerializer writes each public field as an element of the same
        /// name.
        /// </summary>
        public class SettingsData
        {
            public string Username;
            public string Password;
            public string Start;
            public string Url;
            public string Cmp;
        }
    }
}
