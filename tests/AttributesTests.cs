using System;
using System.ComponentModel;
using System.Globalization;
using edsLibrary.Attributes;
using selbeZa;
using Xunit;

namespace tests
{
    public class AttributesTests
    {
        class Oggetto
        {
            [SdM(uSdM.m, uSdM.ft), Decimal(2), TypeConverter(typeof(edsLibraryDoubleConverter))]
            public double Lunghezza { get; set; }
            [SdM(uSdM.kN_mq, uSdM.kN_mq), TypeConverter(typeof(edsLibraryDoubleConverter))]
            public double Carico { get; set; }
            [TypeConverter(typeof(edsLibraryDoubleConverter))]
            public int Numero { get; set; }
            [TypeConverter(typeof(edsBooleanConverter))]
            public bool Attivo { get; set; }
        }

        class Contesto : ITypeDescriptorContext
        {
            public Contesto(string nome) { PropertyDescriptor = TypeDescriptor.GetProperties(typeof(Oggetto))[nome]; }
            public PropertyDescriptor PropertyDescriptor { get; }
            public IContainer Container => null;
            public object Instance => null;
            public void OnComponentChanged() { }
            public bool OnComponentChanging() => true;
            public object GetService(Type serviceType) => null;
        }

        static readonly CultureInfo it = new CultureInfo("it-IT");

        static string Mostra(string nome, object v) { var c = new Contesto(nome); return c.PropertyDescriptor.Converter.ConvertToString(c, it, v); }
        static object Leggi(string nome, string s) { var c = new Contesto(nome); return c.PropertyDescriptor.Converter.ConvertFromString(c, it, s); }

        [Fact]
        public void Range_checks_closed_and_open_ends()
        {
            var chiuso = new RangeAttribute("[0;300]");
            Assert.True(chiuso.check(0) && chiuso.check(300) && chiuso.check(12.5));
            Assert.False(chiuso.check(-0.001) || chiuso.check(300.001));

            var aperto = new RangeAttribute("[0.0001;1[");
            Assert.True(aperto.check(0.0001) && aperto.check(0.999));
            Assert.False(aperto.check(1) || aperto.check(0));
            Assert.Equal("[0.0001;1[", aperto.ToString());
            Assert.True(new RangeAttribute("[-360;360]").check(-360));
        }

        [Fact]
        public void Double_converter_formats_with_decimals_and_unit_and_parses_back()
        {
            Assert.Equal("12,35 m", Mostra("Lunghezza", 12.3456));
            Assert.Equal("3,25 kN/m²", Mostra("Carico", 3.25));
            Assert.Equal(7.5, Leggi("Lunghezza", "7,5 m"));
            Assert.Equal(7.5, Leggi("Lunghezza", " 7,50 "));
            Assert.Equal(1250.0, Leggi("Carico", "1.250 kN/m²"));
            Assert.Equal(4, Leggi("Numero", "4"));
            Assert.Equal("l/s", SdM.getString(uSdM.litri_sec));
            Assert.Equal("N/mm²", SdM.getString(uSdM.N_mmq));
        }

        [Fact]
        public void Boolean_converter_shows_and_reads_si_no()
        {
            Assert.Equal("Si", Mostra("Attivo", true));
            Assert.Equal("No", Mostra("Attivo", false));
            Assert.Equal(false, Leggi("Attivo", "No"));
            Assert.Equal(true, Leggi("Attivo", "si"));
            Assert.Equal("No", edsBooleanConverter.ConvertTo("Attivo", "False"));
        }
    }
}
