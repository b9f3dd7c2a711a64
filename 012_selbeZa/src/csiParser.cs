// Resolves "Object.Variable" expressions, assignments and IF conditions against the objects of a component.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text.RegularExpressions;

namespace selbeZa
{
    /// <summary>
    /// Holds the state that expressions are read against: the type used for bare names (typeObj),
    /// an optional global filter, the object ID chosen per object name, and parser variables.
    /// parse_text drives the rest by replacing each {…} group of a line.
    /// </summary>
    public class csiParser
    {
        csiComponent component;
        /// <summary>
        /// Object type used when an expression has no "Obj." part; set by setTypeObj or by a
        /// successful setCurrent. While it is 0, bare names that are not parser variables do not
        /// resolve.
        /// </summary>
        int typeObj;
        /// <summary>
        /// When not "", findObject picks objects from the filtered list instead of the current
        /// object; "" turns the filter off.
        /// </summary>
        string filterG = "";
        /// <summary>
        /// Object name → ID picked by setCurrent; findObject consults it before the component's own
        /// current object.
        /// </summary>
        readonly Dictionary<string, int> current = new Dictionary<string, int>();
        /// <summary>
        /// Parser variables, kept as text. They are written by assignments whose left side has no
        /// '.', and read back only for names without '.'.
        /// </summary>
        readonly Dictionary<string, string> locals = new Dictionary<string, string>();

        public csiParser(csiComponent component)
        {
            this.component = component;
        }

        public void setComponent(csiComponent component) { this.component = component; }

        public void setTypeObj(int ot_type) { typeObj = ot_type; }

        /// <summary>
        /// A null filter is stored as "", because findObject tests for "" to decide whether a
        /// filter is active.
        /// </summary>
        public void setFilterG(string filter) { filterG = filter ?? ""; }

        public void clearFilterG() { filterG = ""; }

        /// <summary>Makes the object with that ID the one "objName.Var" refers to; false if no such object class.</summary>
        public bool setCurrent(string objName, int index)
        {
            // getCsiTypeByName returning 0 is taken as "no such class". On success typeObj also
            // switches, so bare "Var" expressions now refer to this type.
            int t = component.getCsiTypeByName(objName);
            if (t == 0) return false;
            current[objName] = index;
            typeObj = t;
            return true;
        }

        // "Obj.Var" or "Obj.Var$n" (n-th object passing the global filter) or "Var" (on the current type).
        csiObject findObject(string objName, int n)
        {
            int t = objName == null ? typeObj : component.getCsiTypeByName(objName);
            if (t == 0) return null;
            // Selection by position: "$n" picks the n-th object, and k = max(n, 1) makes an active
            // filter with no "$n" take the first match. With "Tubo.D$3" and only two objects, the
            // result is null.
            if (n > 0 || filterG != "")
            {
                csiObject[] objs = filterG == "" ? component.getObjects(t) : component.getObjectsFS(t, filterG, "");
                int k = Math.Max(n, 1);
                return k <= objs.Length ? objs[k - 1] : null;
            }
            int id;
            // With no object name, the key is the objectName() of the type's object, so an ID set
            // through setCurrent under that name also applies to bare names.
            string key = objName ?? component.getObject(t).objectName();
            if (current.TryGetValue(key, out id)) return component.getObject(t, id);
            // Fallback: the component's current object, or ID 1 when it reports none (≤ 0).
            int cur = component.getCurrentObject(t);
            return component.getObject(t, cur > 0 ? cur : 1);
        }

        /// <summary>
        /// Example: "Tubo.D$2" gives objName "Tubo", var "D", n 2; "D" gives null, "D", 0; "A.B.C"
        /// gives "A.B", "C" because the last '.' splits. A non-numeric suffix after '$' leaves n at
        /// 0.
        /// </summary>
        static void split(string expr, out string objName, out string var, out int n)
        {
            expr = expr.Trim();
            n = 0;
            int d = expr.IndexOf('$');
            if (d >= 0)
            {
                int.TryParse(expr.Substring(d + 1), out n);
                expr = expr.Substring(0, d);
            }
            int p = expr.LastIndexOf('.');
            objName = p < 0 ? null : expr.Substring(0, p);
            var = p < 0 ? expr : expr.Substring(p + 1);
        }

        static object value(csiObject obj, string var)
        {
            // A public, readable, non-indexed instance property wins; otherwise the value comes
            // from a column of the object's data row, and it is null when neither exists.
            PropertyInfo p = obj.GetType().GetProperty(var, BindingFlags.Public | BindingFlags.Instance);
            if (p != null && p.GetIndexParameters().Length == 0 && p.CanRead) return p.GetValue(obj, null);
            return obj.row != null && obj.row.Table.Columns.Contains(var) ? obj.getVar(var) : (object)null;
        }

        static string format(object v)
        {
            if (v == null) return "";
            // Doubles get at most three decimals in the current culture: 3.14159 becomes "3.142",
            // and 2.5 becomes "2.5" or "2,5" depending on the culture. Booleans become "Sì"/"No",
            // and dates use the short date pattern.
            if (v is double || v is float) return Convert.ToDouble(v).ToString("0.###", CultureInfo.CurrentCulture);
            if (v is bool) return (bool)v ? "Sì" : "No";
            if (v is DateTime) return ((DateTime)v).ToString("d", CultureInfo.CurrentCulture);
            return Convert.ToString(v, CultureInfo.CurrentCulture);
        }

        bool tryValue(string expr, out object v)
        {
            v = null;
            string objName, var;
            int n;
            split(expr, out objName, out var, out n);
            // Parser variables are looked up only for bare names, and they take precedence over
            // properties of the current type.
            if (objName == null)
            {
                string s;
                if (locals.TryGetValue(var, out s)) { v = s; return true; }
            }
            if (component == null) return false;
            csiObject obj = findObject(objName, n);
            if (obj == null) return false;
            PropertyInfo p = obj.GetType().GetProperty(var, BindingFlags.Public | BindingFlags.Instance);
            // Resolution depends on the property or column existing, not on its value, so a null
            // value still returns true and is formatted as "".
            if (p == null && (obj.row == null || !obj.row.Table.Columns.Contains(var))) return false;
            v = value(obj, var);
            return true;
        }

        /// <summary>The value of the expression as text; the expression itself when it does not resolve.</summary>
        public string parse_var2(string expr)
        {
            object v;
            // An unresolved expression comes back as its own text. Inside parse_text this means
            // "{X}" turns into "X", without the braces.
            return tryValue(expr, out v) ? format(v) : expr;
        }

        /// <summary>"Obj.Var" = value (a literal or another expression); a name without '.' is a parser variable.</summary>
        public bool parse_assignment(string lhs, string rhs)
        {
            object v;
            // A right side that resolves is written in invariant culture; otherwise it is a
            // literal with spaces and surrounding quotes removed, so "'abc'" gives abc.
            string val = tryValue(rhs, out v) ? Convert.ToString(v, CultureInfo.InvariantCulture) : rhs.Trim().Trim('\'');
            string objName, var;
            int n;
            split(lhs, out objName, out var, out n);
            // A bare name always succeeds as a parser variable, even when no component is set.
            if (objName == null) { locals[var] = val; return true; }
            csiObject obj = component == null ? null : findObject(objName, n);
            if (obj == null) return false;
            PropertyInfo p = obj.GetType().GetProperty(var, BindingFlags.Public | BindingFlags.Instance);
            try
            {
                // A writable property gets the text converted in invariant culture (e.g. "2.5" to
                // a double); anything else is stored as text through setVar.
                if (p != null && p.CanWrite)
                    p.SetValue(obj, Convert.ChangeType(val, p.PropertyType, CultureInfo.InvariantCulture), null);
                else
                    obj.setVar(var, val);
            }
            catch (Exception e) when (e is FormatException || e is InvalidCastException || e is TargetInvocationException)
            {
                // A failed conversion or a throwing setter returns false, so parse_text keeps the
                // original "{…}" in the line.
                return false;
            }
            return true;
        }

        /// <summary>
        /// The left operand is made of word characters, '.' and '$'. The two-character operators
        /// are listed first so that "&lt;=" is not read as "&lt;" followed by "=...".
        /// </summary>
        static readonly Regex cmp = new Regex(@"^\s*([\w\.\$]+)\s*(<=|>=|<>|!=|=|<|>)\s*(.+?)\s*$");

        bool compare(string cond)
        {
            Match m = cmp.Match(cond);
            if (!m.Success) return false;
            object v;
            // A left side that does not resolve is compared as literal text.
            string a = tryValue(m.Groups[1].Value, out v) ? Convert.ToString(v, CultureInfo.InvariantCulture) : m.Groups[1].Value;
            string r = m.Groups[3].Value;
            // A quoted right side is always a literal, even when it spells a variable name.
            string b = r.StartsWith("'") ? r.Trim('\'') : (tryValue(r, out v) ? Convert.ToString(v, CultureInfo.InvariantCulture) : r);
            double x, y;
            // Numeric comparison applies only when both sides parse as invariant numbers;
            // otherwise the comparison is ordinal and case-insensitive. Numerically "10" > "9",
            // whereas as strings "10" < "9".
            int c = double.TryParse(a, NumberStyles.Float, CultureInfo.InvariantCulture, out x) && double.TryParse(b, NumberStyles.Float, CultureInfo.InvariantCulture, out y)
                ? x.CompareTo(y) : string.Compare(a, b, StringComparison.OrdinalIgnoreCase);
            switch (m.Groups[2].Value)
            {
                case "=": return c == 0;
                case "<>":
                case "!=": return c != 0;
                case "<": return c < 0;
                case ">": return c > 0;
                case "<=": return c <= 0;
                // Only ">=" reaches this branch, since the regex admits no other operator.
                default: return c >= 0;
            }
        }

        /// <summary>Comparisons joined by AND / OR (AND binds first).</summary>
        public bool parse_conditionComplex(string text)
        {
            // Splitting on OR first and on AND inside each part makes AND bind tighter: "a=1 OR
            // b=2 AND c=3" reads as a=1 or (b=2 and c=3). Every comparison of a part is evaluated,
            // a comparison that does not match the pattern counts as false, and the first true
            // part ends the loop.
            foreach (string or in Regex.Split(text, @"\s+OR\s+", RegexOptions.IgnoreCase))
            {
                bool all = true;
                foreach (string and in Regex.Split(or, @"\s+AND\s+", RegexOptions.IgnoreCase))
                    all &= compare(and);
                if (all) return true;
            }
            return false;
        }

        /// <summary>"{IF cond THEN text}": the text when the condition holds, else "".</summary>
        public string parse_condition(Match match)
        {
            // Braces are stripped before matching. "THEN" must be followed by a whitespace
            // character, and Singleline lets the text span lines. Text that does not match comes
            // back unchanged, braces included.
            string s = match.Value.Trim('{', '}');
            Match m = Regex.Match(s, @"^IF\s+(.+?)\s+THEN\s(.*)$", RegexOptions.Singleline);
            if (!m.Success) return match.Value;
            return parse_conditionComplex(m.Groups[1].Value) ? m.Groups[2].Value : "";
        }

        /// <summary>Every {…} of the line: IF conditions, assignments (vanish) and expressions.</summary>
        public string parse_text(string line)
        {
            // Only innermost groups with no braces inside are matched, in one pass from left to
            // right, so an assignment earlier in the line affects the expressions after it.
            return Regex.Replace(line, @"\{[^{}]*\}", m =>
            {
                string s = m.Value.Substring(1, m.Value.Length - 2);
                // The "IF " prefix is case-sensitive and needs the space.
                if (s.StartsWith("IF ")) return parse_condition(m);
                string[] a = s.Split('=');
                // Exactly one '=' means an assignment: the group vanishes when it succeeds and
                // stays as written when it fails. More than one '=' leaves the group untouched.
                if (a.Length == 2) return parse_assignment(a[0], a[1]) ? "" : m.Value;
                if (a.Length > 2) return m.Value;
                return parse_var2(s);
            });
        }

        /// <summary>
        /// Uses a fresh parser with no parser variables, no filter and typeObj 0, so a bare name
        /// does not resolve and yields "".
        /// </summary>
        public static string resolve(csiComponent component, string expr)
        {
            object v;
            return new csiParser(component).tryValue(expr, out v) ? Convert.ToString(v, CultureInfo.InvariantCulture) : "";
        }

        public static double resolveD(csiComponent component, string expr)
        {
            object v;
            if (!new csiParser(component).tryValue(expr, out v) || v == null) return 0;
            double d;
            return v is string ? (double.TryParse((string)v, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : 0) : Convert.ToDouble(v, CultureInfo.InvariantCulture);
        }

        public static bool resolveB(csiComponent component, string expr)
        {
            object v;
            if (!new csiParser(component).tryValue(expr, out v) || v == null) return false;
            if (v is bool) return (bool)v;
            string s = Convert.ToString(v, CultureInfo.InvariantCulture).Trim().ToLowerInvariant();
            // After trimming and lowercasing, "true", "1", "si" and "sì" count as true; everything
            // else is false.
            return s == "true" || s == "1" || s == "si" || s == "sì";
        }
    }
}
