using System;
using System.IO;
using System.Xml.Serialization;

namespace WinFormsOCR
{
    internal class GlobalStatic
    {
        public static IntPtr MainWindowHandle { get; internal set; }
        public static int OCRX { get; internal set; }
        public static int OCRY { get; internal set; }
        public static int OCRWidth { get; internal set; }
        public static int OCRHeight { get; internal set; }
        public static int OCRMillSecond { get; internal set; }
        public static string XmlConfigPath { get; set; }
        public static void ReadXmlConfig()
        {
            // Starts from the defaults: 100 ms interval and a 200 by 200 area at (10, 10).
            XmlConfig xmlConfig = new XmlConfig() { OCRMillSecond = "100", OCRX = "10", OCRY = "10", OCRWidth = "200", OCRHeight = "200" };
            // XmlConfigPath is the settings file path and must be set before reading or saving.
            if (File.Exists(XmlConfigPath))
            {
                try
                {
                    using (StreamReader sr = new StreamReader(XmlConfigPath))
                    {
                        XmlSerializer xs = new XmlSerializer(typeof(XmlConfig));
                        xmlConfig = (XmlConfig)xs.Deserialize(sr);
                        // All five values must convert; a bad file falls back to the defaults and
                        // is rewritten.
                        OCRMillSecond = Convert.ToInt32(xmlConfig.OCRMillSecond);
                        OCRX = Convert.ToInt32(xmlConfig.OCRX);
                        OCRY = Convert.ToInt32(xmlConfig.OCRY);
                        OCRWidth = Convert.ToInt32(xmlConfig.OCRWidth);
                        OCRHeight = Convert.ToInt32(xmlConfig.OCRHeight);
                    }
                }
                catch (Exception ex)
                {
                    // On any read or parse failure the defaults replace the file, losing the old
                    // contents.
                    System.Diagnostics.Debug.WriteLine("读取配置文件异常:", ex);
                    OCRMillSecond = 100;
                    OCRX = 10;
                    OCRY = 10;
                    OCRWidth =200;
                    OCRHeight=200;
                    SaveXmlConfig();
                }
            }
            else
            {
                // A missing file is created with the defaults, so later reads find it.
                OCRMillSecond = 100;
                OCRX = 10;
                OCRY = 10;
                OCRWidth = 200;
                OCRHeight = 200;
                SaveXmlConfig();
            }
        }
        public static void SaveXmlConfig()
        {
            XmlConfig oConfig = new XmlConfig() { OCRMillSecond = OCRMillSecond.ToString(), OCRX = OCRX.ToString(), OCRY = OCRY.ToString(), OCRWidth =OCRWidth.ToString(), OCRHeight =OCRHeight.ToString() };
            // Overwrites the whole file; a write failure is not caught here.
            using (TextWriter txtWriter = new StreamWriter(XmlConfigPath))
            {
                XmlSerializer xs = new XmlSerializer(typeof(XmlConfig));
                xs.Serialize(txtWriter, oConfig);
            }
        }

    }
}
