// Geographic conversions: WGS84 latitude/longitude (degrees) to UTM north/east (m) with the zone ("33T"). Not in selbeZa,
// whose "GIS" is a namespace (selbeZa.GIS.worldData).
using System;

namespace brineLix
{
    public static class GIS
    {
        const double a = 6378137.0, f = 1 / 298.257223563, k0 = 0.9996;

        public static void LLtoUTM(double lat, double lon, ref double nord, ref double est, ref string zona)
        {
            int zone = (int)Math.Floor((lon + 180) / 6) + 1;
            if (lat >= 56 && lat < 64 && lon >= 3 && lon < 12) zone = 32;
            if (lat >= 72 && lat < 84)
            {
                if (lon >= 0 && lon < 9) zone = 31;
                else if (lon >= 9 && lon < 21) zone = 33;
                else if (lon >= 21 && lon < 33) zone = 35;
                else if (lon >= 33 && lon < 42) zone = 37;
            }
            double e2 = f * (2 - f), ep2 = e2 / (1 - e2);
            double phi = lat * Math.PI / 180, lam = lon * Math.PI / 180;
            double lam0 = ((zone - 1) * 6 - 180 + 3) * Math.PI / 180;
            double N = a / Math.Sqrt(1 - e2 * Math.Sin(phi) * Math.Sin(phi));
            double T = Math.Tan(phi) * Math.Tan(phi), C = ep2 * Math.Cos(phi) * Math.Cos(phi), A = Math.Cos(phi) * (lam - lam0);
            double M = a * ((1 - e2 / 4 - 3 * e2 * e2 / 64 - 5 * e2 * e2 * e2 / 256) * phi
                - (3 * e2 / 8 + 3 * e2 * e2 / 32 + 45 * e2 * e2 * e2 / 1024) * Math.Sin(2 * phi)
                + (15 * e2 * e2 / 256 + 45 * e2 * e2 * e2 / 1024) * Math.Sin(4 * phi)
                - (35 * e2 * e2 * e2 / 3072) * Math.Sin(6 * phi));
            est = k0 * N * (A + (1 - T + C) * Math.Pow(A, 3) / 6 + (5 - 18 * T + T * T + 72 * C - 58 * ep2) * Math.Pow(A, 5) / 120) + 500000.0;
            nord = k0 * (M + N * Math.Tan(phi) * (A * A / 2 + (5 - T + 9 * C + 4 * C * C) * Math.Pow(A, 4) / 24
                + (61 - 58 * T + T * T + 600 * C - 330 * ep2) * Math.Pow(A, 6) / 720));
            if (lat < 0) nord += 10000000.0;
            const string bands = "CDEFGHJKLMNPQRSTUVWXX";
            int b = (int)Math.Floor((lat + 80) / 8);
            zona = zone.ToString() + (b >= 0 && b < bands.Length ? bands[b].ToString() : "Z");
        }
    }
}
