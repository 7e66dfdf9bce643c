/*
 * Runs the built validator assembly as a separate dotnet process and checks what it prints to
 * standard output. Each test writes its XML and optional schema to temp files with Write, then
 * passes their paths to Run. Only stdout is compared, so the exit code is never checked.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace XmlValidator.Tests
{
    public class XmlValidatorTests
    {
        /// <summary>
        /// Declares one element 'n' of type int, so "&lt;n&gt;1&lt;/n&gt;" passes, while an
        /// attribute or a non-integer body fails.
        /// </summary>
        const string Schema = "<xs:schema xmlns:xs='http://www.w3.org/2001/XMLSchema'><xs:element name='n' type='xs:int'/></xs:schema>";

        static string Write(string text)
        {
            var path = Path.GetTempFileName();
            File.WriteAllText(path, text);
            return path;
        }

        static string Run(params string[] args)
        {
            // Only standard output is redirected, so anything written to stderr does not reach the
            // assertions.
            var start = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true };
            start.ArgumentList.Add(typeof(XmlValidator).Assembly.Location);
            foreach (var arg in args)
            {
                start.ArgumentList.Add(arg);
            }

            using (var process = Process.Start(start))
            {
                // Reading to the end before WaitForExit keeps the child from blocking on a full
                // output pipe.
                var output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output;
            }
        }

        [Fact]
        public void ValidatesAgainstSchema()
        {
            var xsd = Write(Schema);
            Assert.Equal("XML validation succeeded.\n", Run(Write("<n>1</n>"), xsd));
            // Expects two errors: the undeclared attribute 'a' at position 4, then a second error
            // at position 13, whose message text is left unchecked.
            var invalid = Run(Write("<n a='1'>x</n>"), xsd);
            Assert.StartsWith(
                "Error: Severity: Error, Line: 1, Position: 4\n\tMessage: The 'a' attribute is not declared.\n"
                + "Error: Severity: Error, Line: 1, Position: 13\n\tMessage: ",
                invalid);
            Assert.EndsWith("XML validation failed. Errors: 2\n", invalid);
        }

        [Fact]
        public void ChecksWellFormednessWithoutSchema()
        {
            Assert.Equal("XML validation succeeded.\n", Run(Write("<n>x</n>")));
            var malformed = Run(Write("<n>"));
            Assert.StartsWith("System.Xml.XmlException:", malformed);
            Assert.EndsWith("XML validation failed. Errors: 1\n", malformed);
        }

        [Fact]
        public void PrintsNothingWithoutArguments()
        {
            Assert.Equal(string.Empty, Run());
        }

        [Fact]
        public void ValidateRequiresDocumentPath()
        {
            Assert.Throws<ArgumentNullException>(() => new XmlValidator().Validate(null, null));
        }
    }
}
