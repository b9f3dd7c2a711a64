// The standard typology categories a table of typologies is imported into: each with the parameters its typologies
// carry (an entry "[Categoria]" takes in the parameters of that category) and the cross-sections they may have. The
// parameters are those the calculations read from the typologies (profiles: Iy, Wply, Avz...; masonry: fm, tau0, E,
// G; soils: phi, coesione, ps; pipes: Ks, PN).
using System.Collections.Generic;
using System.Linq;

namespace selbeZa
{
    public partial class csiComponent
    {
        static readonly Dictionary<string, string[]> tipologieStandard = new Dictionary<string, string[]>
        {
            // category -> { parameters, cross-sections }
            { "Materiali.acciai", new[] { "fyk;ftk;E;G;ps", "" } },
            { "Modelli.profilati", new[] { "A;Iy;Iz;Wely;Welz;Wply;Wplz;Avz;It;[Materiali.acciai]", "Doppio T;C;L;Circolare;Scatolare" } },
            { "Materiali.tubazioni", new[] { "Ks;PN;Di;Spessore", "Circolare" } },
            { "Materiali.murature", new[] { "ps;fm;tau0;E;G", "" } },
            { "Terreni", new[] { "ps;phi;coesione", "" } },
        };

        public static string[] getTipologiaCategorieStandard()
        {
            return tipologieStandard.Keys.ToArray();
        }

        /// <summary>The parameters of the category (';'-separated, "" for a category not among the standard ones).</summary>
        public static string getTipologiaParameters(string categoria)
        {
            string[] c;
            return categoria != null && tipologieStandard.TryGetValue(categoria, out c) ? c[0] : "";
        }

        /// <summary>The cross-sections of the category (';'-separated).</summary>
        public static string getTipologiaShapes(string categoria)
        {
            string[] c;
            return categoria != null && tipologieStandard.TryGetValue(categoria, out c) ? c[1] : "";
        }

        /// <summary>The parameters of the category an entry "[Categoria]" names.</summary>
        public string extractParametersFromCategoria(string param)
        {
            return getTipologiaParameters(param.Trim('[', ']'));
        }

        /// <summary>The unit of the parameter as its definition (csiParametro) gives it, from the model or the typologies archive; "" when none.</summary>
        public string getParameterUdM(string nome)
        {
            csiParametro p = getObject((int)csiObjType.oOGGETTOTIPOLOGIA, "Nome", nome) as csiParametro;
            if (p == null && cmpTipologie != null)
                p = cmpTipologie.getObject((int)csiObjType.oOGGETTOTIPOLOGIA, "Nome", nome) as csiParametro;
            return p == null ? "" : p.Udm;
        }
    }
}
