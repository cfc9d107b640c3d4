using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace ZALVINIA.LanviTix.SDK.CKYC.EncryptionHelpers
{
    /// <summary>
    /// This class is implemeted for XML To Object and  Object To XML
    /// </summary>
    internal class XMLUtils
    {
        /// <summary>
        /// This method is used for object serialization to XML.
        /// </summary>
        internal string ToXML<T>(T xmlDetails)
        {
            // Uses the runtime type, so an object of a derived type is written with its own
            // members.
            StringWriter stringWriter = new StringWriter();
            XmlSerializer xmlSerializer = new XmlSerializer(xmlDetails.GetType());
            xmlSerializer.Serialize(stringWriter, xmlDetails);
            return stringWriter.ToString();
        }

        /// <summary>
        /// This method is used for Deserialize To Object.
        /// </summary>
        internal T DeserializeToObject<T>(string xmlString)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            // Parses once with no resolver, so malformed XML throws an XmlException before
            // deserialization. The parsed document is not used afterwards.
            xmlDoc.LoadXml(xmlString);
            // Unlike ToXML, this uses the declared type T.
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(T));
            StringReader stringReader = new StringReader(xmlString);
            return (T)xmlSerializer.Deserialize(stringReader);
        }
    }
}
