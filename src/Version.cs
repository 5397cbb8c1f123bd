/*
 * Downloads version.xml from the UPDATEURL config location and parses it into Number and Link;
 * ShowVersion compares Number with the running version and downloads Link when it is newer.
 */
using System;
using System.Net;
using System.Xml.Serialization;
using System.IO;

namespace ppw
{
    public class Version
    {
        static XmlSerializer versionSerializer = new XmlSerializer(typeof(Version));

        public string Number = string.Empty;
        public string Link = string.Empty;

        public static Version LoadContent()
        {
            using (WebClient client = new WebClient())
            using (var xstream = client.OpenRead(System.Configuration.ConfigurationManager.AppSettings["UPDATEURL"] + "version.xml"))
            {
                return (Version)versionSerializer.Deserialize(xstream);
            }
        }
    }

}
