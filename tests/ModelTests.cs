/*
 * Checks SECsFactory.Initialize against model files built by Support.ModelFile. A valid model
 * fills the identity properties and raises a single SECsHostError warning. A licence file named in
 * the model, a missing file or malformed XML each make Initialize throw SECsHostException with a
 * fixed message prefix.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Talratix.SecsToTool.Application;
using Talratix.SecsToTool.Common;
using Xunit;

namespace Talratix.SecsToTool.Tests
{
    /// <summary>
    /// Initialize reads the model, warns in unlicensed mode, refuses licences and bad files.
    /// </summary>
    public class ModelTests
    {
        [Fact]
        public void InitializeReadsTheIdentityAndWarnsOfTheUnlicensedHour()
        {
            SECsFactory host = SECsFactory.CreateInstance();
            List<string> errors = new List<string>();
            // The handler is attached before Initialize because the warning is raised during that
            // call, so attaching it afterwards would leave the list empty.
            host.SECsHostError += delegate(object sender, SECsHostErrorEventArgs e) { errors.Add(e.Message); };

            host.Initialize(Support.ModelFile(null));

            Assert.True(host.IsInitialized);
            Assert.Equal("EQ1", host.EquipmentId);
            Assert.Equal("Etcher", host.Alias);
            Assert.Equal("Sample etcher", host.Description);
            Assert.Equal("Talratix", host.Make);
            Assert.Equal("ET-100", host.Model);
            Assert.Equal("Bay 1", host.Locator);
            Assert.Equal("1.0", host.SoftwareRevision);
            // Comparing whole arrays also proves that this warning is the only error raised.
            Assert.Equal(new string[] { "Warning: unlicensed version. Limited to one hour connection" }, errors.ToArray());
        }

        [Fact]
        public void InitializeRefusesALicenceFile()
        {
            // GetTempFileName creates an empty file, so licensePath names a file that exists but
            // is empty.
            string licence = Path.GetTempFileName();
            string model = Support.ModelFile(delegate(XmlDocument d) { Support.Set(d, "License", "licensePath", licence); });
            SECsFactory host = SECsFactory.CreateInstance();

            SECsHostException e = Assert.Throws<SECsHostException>(delegate { host.Initialize(model); });

            Assert.StartsWith("Invalid SecsToTool.Net License file!", e.Message);
            // The failed call leaves the host uninitialized rather than half set up.
            Assert.False(host.IsInitialized);
        }

        [Fact]
        public void InitializeRefusesAMissingOrBrokenFile()
        {
            // A fresh GUID in the name makes sure no such file exists, and the message must still
            // name it.
            string missing = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xml");
            SECsHostException e = Assert.Throws<SECsHostException>(delegate { SECsFactory.CreateInstance().Initialize(missing); });
            Assert.StartsWith("Failed to initialized equipment model! ", e.Message);
            Assert.Contains(Path.GetFileName(missing), e.Message);

            string broken = Path.GetTempFileName();
            // The Nameable element is never closed, so the document is not well-formed XML and
            // loading fails with the fixed corruption message.
            File.WriteAllText(broken, "<Equipment><Nameable id=\"EQ1\"></Equipment>");
            e = Assert.Throws<SECsHostException>(delegate { SECsFactory.CreateInstance().Initialize(broken); });
            Assert.Equal("Failed to initialized equipment model! Model could not be corrupted or non compliant to the schema", e.Message);
        }
    }
}
