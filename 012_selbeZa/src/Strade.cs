// Geometric limits of road alignments (D.M. 5/11/2001, norme funzionali e geometriche per la costruzione delle strade).
using System.Collections.Generic;

namespace selbeZa {
    public static class Strade {
        // classificazione funzionale delle reti (§2.1)
        public static string[] _ListofTipoRete = new string[] { "Rete primaria","Rete principale","Rete secondaria","Rete locale" };

        // lunghezza minima dei rettifili in funzione della velocità (§5.2.2)
        static readonly double[] vLR = { 40,50,60,70,80,90,100,110,120,130,140 };
        static readonly double[] LRmin = { 30,40,50,65,90,115,150,190,250,300,360 };

        // quota limite del coefficiente di aderenza trasversale (§5.2.4): A,B,C,F extraurbane / D,E,F urbane
        static readonly double[] vFtExtra = { 40,60,80,100,120,140 };
        static readonly double[] ftExtra = { 0.21,0.17,0.13,0.11,0.10,0.09 };
        static readonly double[] vFtUrb = { 25,40,60,80 };
        static readonly double[] ftUrb = { 0.22,0.21,0.20,0.16 };

        // tipo+ambito: Vp min, Vp max (km/h), pendenza trasversale massima (§3.4, §5.2.4)
        static readonly Dictionary<string,double[]> tipi = new Dictionary<string,double[]> {
            { "A extraurbano",new double[] { 90,140,0.07 } },
            { "A urbano",new double[] { 80,140,0.05 } },
            { "B extraurbano",new double[] { 70,120,0.07 } },
            { "C extraurbano",new double[] { 60,100,0.07 } },
            { "D urbano",new double[] { 50,80,0.05 } },
            { "E urbano",new double[] { 40,60,0.035 } },
            { "F extraurbano",new double[] { 40,100,0.07 } },
            { "F urbano",new double[] { 25,60,0.035 } },
        };

        static double interp(double[] x,double[] y,double v) {
            if(v <= x[0]) return y[0];
            for(int i = 1;i < x.Length;i++)
                if(v <= x[i]) return y[i-1] + (y[i]-y[i-1])*(v-x[i-1])/(x[i]-x[i-1]);
            return y[y.Length-1];
        }

        // raggio di equilibrio V²/(127(q+ft)); sel: 0 = Vp min, 1 = Vp max; q < 0: pendenza massima
        static double raggio(string tipo,string ambito,int sel,double q) {
            string t = tipo.Trim().ToUpper();
            string key = t + (ambito.Trim().ToLower().StartsWith("urban") ? " urbano" : " extraurbano");
            double[] d = tipi[key];
            double v = d[sel];
            double ft = t == "A" || key.EndsWith("extraurbano") ? interp(vFtExtra,ftExtra,v) : interp(vFtUrb,ftUrb,v);
            return v * v / (127 * ((q < 0 ? d[2] : q) + ft));
        }

        public static double getLRmax(double Vp) { return 22 * Vp; }
        public static double getLRmin(double Vp) { return interp(vLR,LRmin,Vp); }
        // Vp min con pendenza massima
        public static double getRmin(string tipo,string ambito) { return raggio(tipo,ambito,0,-1); }
        // Vp max con pendenza massima
        public static double getRstar(string tipo,string ambito) { return raggio(tipo,ambito,1,-1); }
        // Vp max con pendenza 2.5%
        public static double getR25(string tipo,string ambito) { return raggio(tipo,ambito,1,0.025); }
    }
}
