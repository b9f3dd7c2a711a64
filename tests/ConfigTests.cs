using System;
using System.IO;
using selbeZa;
using Xunit;

namespace tests
{
    public class ConfigTests
    {
        [Fact]
        public void Config_round_trips_through_its_file_with_typed_values_and_case_free_keys()
        {
            string file = Path.Combine(new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory).Parent.FullName, "etc", "config.xml");
            csiConfig.close();
            File.Delete(file);

            csiConfig.setValue("csiIfc.exe", @"c:\tools\ifc.exe");
            csiConfig.setValue("Backup.Interval", 7);
            csiConfig.setValue("View2D.Disable", true);
            csiConfig.close();
            Assert.True(File.Exists(file));

            Assert.Equal(@"c:\tools\ifc.exe", csiConfig.getValue("csiIfc.Exe", ""));
            Assert.Equal(7, csiConfig.getValue("Backup.Interval", 5));
            Assert.True(csiConfig.getValue("View2D.Disable", false));
            Assert.Equal("Pdf", csiConfig.getValue("Document.ViewFormat", "Pdf"));
            csiConfig.close();
            File.Delete(file);
        }
    }
}
