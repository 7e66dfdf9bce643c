/*
 * Validates an XML file by reading it to the end with schema validation on. Each validation event
 * and any exception adds to one shared error count and is logged to both trace and console. The
 * closing summary reports success only when that count is zero.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Xml;
using System.Xml.Schema;

namespace XmlValidator
{
    public class XmlValidator
    {
        int errorCount;

        public void Validate(string xmlPath, string xsdPath)
        {
            if (string.IsNullOrEmpty(xmlPath))
            {
                throw new ArgumentNullException("xmlPath");
            }

            try
            {
                var settings = new XmlReaderSettings();
                // With a handler attached, validation problems are reported here instead of
                // thrown, so reading continues and each one is counted.
                settings.ValidationEventHandler += this.ValidationEventHandler;
                settings.ValidationType = ValidationType.Schema;

                if (!string.IsNullOrEmpty(xsdPath))
                {
                    // A null namespace uses the schema's own target namespace.
                    settings.Schemas.Add(null, xsdPath);
                }

                using (var reader = XmlReader.Create(xmlPath, settings))
                {
                    // Reading every node is what drives validation; nodes themselves are
                    // discarded.
                    while (reader.Read())
                    {
                        // Do nothing
                    }

                    reader.Close();
                }
            }
            catch (Exception ex)
            {
                // An unreadable file or malformed XML counts as one error, so the summary reports
                // failure.
                errorCount++;
                Log(ex.ToString());
            }

            Log(errorCount == 0
                ? "XML validation succeeded."
                : string.Format(CultureInfo.InvariantCulture, "XML validation failed. Errors: {0}", errorCount));
        }

        void ValidationEventHandler(object sender, ValidationEventArgs e)
        {
            errorCount++;
            string header;
            // Line and position are shown only when the sender exposes line information.
            var lineInfo = sender as IXmlLineInfo;
            if (lineInfo != null)
            {
                header = string.Format(
                    CultureInfo.InvariantCulture,
                    "Error: Severity: {0}, Line: {1}, Position: {2}",
                    e.Severity.ToString(),
                    lineInfo.LineNumber.ToString(),
                    lineInfo.LinePosition.ToString());
            }
            else
            {
                header = string.Format(CultureInfo.InvariantCulture, "Error: Severity: {0}", e.Severity.ToString());
            }

            Log(header);
            Log(string.Format(CultureInfo.InvariantCulture, "\tMessage: {0}", e.Message));
        }

        private void Log(string message)
        {
            Trace.WriteLine(message);
            Console.WriteLine(message);
        }
    }
}
