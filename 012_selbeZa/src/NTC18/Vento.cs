// Wind actions per NTC 2018 §3.3: reference velocity and kinetic pressure of a site, exposure coefficient and the pressures on a building.
using System;

namespace NTC18
{
    public class Vento
    {
        public static string[] _ListofCatEsposizione = { "I", "II", "III", "IV", "V" };
        public static string[] _ListofTipoCopertura = { "Piana", "A una falda", "A due falde" };
        public static string[] _ListofTipoAperture = { "Nessuna apertura prevalente", "Aperture prevalenti sopravento", "Aperture prevalenti sottovento" };

        // Tab. 3.3.I: vb0 [m/s], a0 [m], ks for zones 1..9
        static readonly double[,] zone = { { 25, 1000, 0.40 }, { 25, 750, 0.45 }, { 27, 500, 0.37 }, { 28, 500, 0.36 }, { 28, 750, 0.40 },
            { 28, 500, 0.36 }, { 28, 1000, 0.54 }, { 30, 1500, 0.50 }, { 31, 500, 0.32 } };
        // Tab. 3.3.II: kr, z0 [m], zmin [m] for exposure categories I..V
        static readonly double[,] esposizione = { { 0.17, 0.01, 2 }, { 0.19, 0.05, 4 }, { 0.20, 0.10, 5 }, { 0.22, 0.30, 8 }, { 0.23, 0.70, 12 } };

        public const double rho = 1.25;

        public int zona = 1;
        public double Tr = 50;
        public double a_s;
        // The choices below are list positions counted from 1, as the callers pass them (ExtStrings.indexOf).
        public int cat_Esp;
        public double ct = 1;
        public double cd = 1;
        public int copertura;
        public int aperture;
        public double Hcolmo;
        public double Hgronda;
        public double alfa;

        public double vb, cr, vref, qb;

        /// <summary>
        /// vb = vb0·ca (§3.3.1), vr = vb·cr (§3.3.2), qb = ½·rho·vr² in N/m² (§3.3.6).
        /// </summary>
        public void calc()
        {
            int i = Math.Max(1, Math.Min(9, zona)) - 1;
            double vb0 = zone[i, 0], a0 = zone[i, 1], ks = zone[i, 2];
            double ca = a_s <= a0 ? 1 : 1 + ks * (a_s / a0 - 1);
            vb = vb0 * ca;
            cr = Tr > 1 ? 0.75 * Math.Sqrt(1 - 0.2 * Math.Log(-Math.Log(1 - 1 / Tr))) : 1;
            vref = vb * cr;
            qb = 0.5 * rho * vref * vref;
        }

        /// <summary>
        /// Exposure coefficient ce(z) = kr²·ct·ln(z/z0)·[7 + ct·ln(z/z0)], constant below zmin (§3.3.7).
        /// </summary>
        public double cev_z(double z)
        {
            int i = Math.Max(1, Math.Min(5, cat_Esp)) - 1;
            double kr = esposizione[i, 0], z0 = esposizione[i, 1], zmin = esposizione[i, 2];
            double l = Math.Log(Math.Max(z, zmin) / z0);
            return kr * kr * ct * l * (7 + ct * l);
        }

        double p(double z, double cp) { return qb * cev_z(z) * cp * cd; }

        double zCopertura(double z)
        {
            if (Hcolmo > 0) z = Math.Min(z, Hcolmo);
            return Math.Max(z, Hgronda);
        }

        // External coefficients of a building: walls +0.8 windward, -0.4 leeward; windward pitch by slope, leeward pitch -0.4.
        double cpeCoperturaSopravento()
        {
            double a = copertura <= 1 ? 0 : Math.Abs(alfa);
            if (a <= 20) return -0.4;
            if (a <= 60) return 0.03 * a - 1;
            return 0.8;
        }

        // Internal coefficient: prevalent openings give +0.8 windward / -0.5 leeward, otherwise ±0.2 taken against the external one.
        double cpi(double cpe)
        {
            if (aperture == 2) return 0.8;
            if (aperture == 3) return -0.5;
            return cpe >= 0 ? -0.2 : 0.2;
        }

        public double peParetiSopraventoEdi_z(double z) { return p(z, 0.8); }
        public double peParetiSottoventoEdi_z(double z) { return p(z, -0.4); }
        public double piParetiSopraventoEdi_z(double z) { return p(z, cpi(0.8)); }
        public double piParetiSottoventoEdi_z(double z) { return p(z, cpi(-0.4)); }
        public double peCoperturaSopraventoEdi_z(double z) { return p(zCopertura(z), cpeCoperturaSopravento()); }
        public double peCoperturaSottoventoEdi_z(double z) { return p(zCopertura(z), -0.4); }
        public double piCoperturaSopraventoEdi_z(double z) { return p(zCopertura(z), cpi(cpeCoperturaSopravento())); }
        public double piCoperturaSottoventoEdi_z(double z) { return p(zCopertura(z), cpi(-0.4)); }

        /// <summary>
        /// Wind zone of Tab. 3.3.I from the region name and the province code.
        /// </summary>
        public static int getZona(string regione, string provincia)
        {
            switch (regione)
            {
                case "Friuli Venezia Giulia": return provincia == "TS" ? 8 : 1;
                case "Valle d'Aosta": case "Piemonte": case "Trentino alto Adige": case "Veneto": case "Lombardia": return 1;
                case "Emilia Romagna": return 2;
                case "Calabria": return provincia == "RC" ? 4 : 3;
                case "Toscana": case "Marche": case "Umbria": case "Lazio": case "Abruzzo": case "Molise": case "Puglia": case "Campania": case "Basilicata": return 3;
                case "Sicilia": return 4;
                case "Sardegna": return provincia == "OR" || provincia == "SS" || provincia == "VS" || provincia == "CI" ? 6 : 5;
                case "Liguria": return 7;
                default: return 3;
            }
        }
    }
}
