using System;
using System.Xml.Serialization;

namespace WinFormsOCR
{
    /// <summary>
    /// Values are stored as strings and parsed with Convert.ToInt32 when read, so a non-numeric
    /// entry makes the whole file fall back to defaults.
    /// </summary>
    [Serializable]
    [XmlRoot]
    public class XmlConfig
    {
        [XmlElement]
        public string OCRMillSecond { get; set; }
        [XmlElement]
        public string OCRX { get; set; }
        [XmlElement]
        public string OCRY { get; set; }
        [XmlElement]
        public string OCRWidth { get; set; }
        [XmlElement]
        public string OCRHeight { get; set; }
    }
}
