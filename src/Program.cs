/*
 * Validates the XML file named by the first argument, against the optional schema named by the
 * second; with no XML path, it does nothing.
 */
using System;

namespace XmlValidator
{
    public class Program
    {
        static void Main(string[] args)
        {
            var xmlFile = args.Length > 0 ? args[0] : null;
            var xsdFile = args.Length > 1 ? args[1] : null;

            if (!String.IsNullOrEmpty(xmlFile))
            {
                var validator = new XmlValidator();
                validator.Validate(xmlFile, xsdFile);
            }
        }
    }
}
