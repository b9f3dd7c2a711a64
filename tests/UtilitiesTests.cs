using System;
using System.IO;
using selbeZa;
using Xunit;

namespace tests
{
    public class UtilitiesTests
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

        [Fact]
        public void Times_are_read_from_h_mm_ss_and_written_as_h_mm()
        {
            Assert.Equal(2, ExtDateTime.getHours("2:10"));
            Assert.Equal(10, ExtDateTime.getMinutes("2:10"));
            Assert.Equal(12615, ExtDateTime.getTotalSeconds("3:30:15"));
            Assert.Equal(1.5, ExtDateTime.getTotalHours("1:30"));
            Assert.Equal("1:30", ExtDateTime.getHHMM(1.5));
            Assert.Equal("0:05", ExtDateTime.getHHMM(5 / 60.0));
        }

        [Fact]
        public void Strings_paths_and_numbers()
        {
            string[] list = { "Circolare", "Ovoidale" };
            Assert.Equal(2, ExtStrings.indexOf("Ovoidale", list));
            Assert.Equal(0, ExtStrings.indexOf("Svizzera", list));
            Assert.False(ExtStrings.existsString("x", (string[])null));
            Assert.True(ExtStrings.existsString("edi", "edimur;edi"));
            Assert.False(ExtStrings.existsString("ed", "edimur;edi"));
            Assert.Equal(2, ExtStrings.indexOfContain("GR.2", new[] { "GR.1 Fogne", "GR.2 Canali" }));
            Assert.Equal("Rete 1", "\"Rete 1\"".withoutApex());

            Assert.Equal(@"c:\a\rete.Dati.fgn", ExtPath.AppendTo(@"c:\a\rete.fgn", ".Dati"));
            Assert.Equal(1.5, ExtConvert.ToDouble("1,5"));
            Assert.Equal(1.5, ExtConvert.ToDouble(ExtConvert.ToString(1.5)));
            Assert.Throws<FormatException>(() => ExtConvert.ToDouble("quota"));

            Assert.Equal(new[] { "A", "Z", "AA" }, new[] { csiNumerator.getAAA(1), csiNumerator.getAAA(26), csiNumerator.getAAA(27) });
            Assert.Equal("5.0", new csiVersionInfo(121, "5.0.12.3").getCompactVersion());

            ExtDictionary<string, string> d = new ExtDictionary<string, string>();
            d.Add("Type", "1");
            d.Add("Type", "2");
            Assert.Equal("2", d["Type"]);
        }

        [Fact]
        public void TextDocument_writes_lines_and_aligned_tables()
        {
            string file = Path.GetTempFileName();
            TextDocument doc = new TextDocument();
            doc.add("Rete: R1");
            doc.startTable("N O D I", new[] { "Nome", "X" });
            doc.addRowTable("N1", "10.5");
            doc.addRowTable("Nodo22", "3");
            doc.endTable();
            doc.close(file);

            Assert.Equal(new[] { "Rete: R1", "N O D I", "Nome    X", "------  ----", "N1      10.5", "Nodo22  3", "" }, File.ReadAllLines(file));
            File.Delete(file);
        }
    }
}
