// Attributes placed on model properties: unit, decimals, range, list positions, JSON, refresh and flags.
using System;
using System.Globalization;
using selbeZa;

namespace edsLibrary.Attributes
{
    /// <summary>
    /// Units of a property: [0] in SI, [1] in imperial units, [2] an optional SI variant.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class SdMAttribute : Attribute
    {
        public readonly uSdM[] Unita;

        public SdMAttribute(uSdM si, uSdM imperial) { Unita = new uSdM[] { si, imperial }; }
        public SdMAttribute(uSdM si, uSdM imperial, uSdM variante) { Unita = new uSdM[] { si, imperial, variante }; }

        public uSdM getSdM(int sistema) { return Unita[sistema]; }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class DecimalAttribute : Attribute
    {
        public readonly int Decimali;

        public DecimalAttribute(int decimali) { Decimali = decimali; }
    }

    /// <summary>
    /// Allowed interval written as "[min;max]"; a bracket turned outwards ("]0;1[") leaves that
    /// end out. The numbers use '.' as decimal separator.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class RangeAttribute : Attribute
    {
        public readonly string Intervallo;
        public readonly double Min, Max;
        public readonly bool MinIncluso, MaxIncluso;

        public RangeAttribute(string intervallo)
        {
            Intervallo = intervallo;
            string s = intervallo.Trim();
            MinIncluso = s[0] == '[';
            MaxIncluso = s[s.Length - 1] == ']';
            string[] v = s.Substring(1, s.Length - 2).Split(';');
            Min = double.Parse(v[0], CultureInfo.InvariantCulture);
            Max = double.Parse(v[1], CultureInfo.InvariantCulture);
        }

        public bool check(double value)
        {
            return (MinIncluso ? value >= Min : value > Min) && (MaxIncluso ? value <= Max : value < Max);
        }

        public override string ToString() { return Intervallo; }
    }
}

namespace selbeZa
{
    /// <summary>
    /// Column of the property in the read-only list [0], in the editable list [1] and a third
    /// position [2]; 0 leaves the property out of that list.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class PositionAttribute : Attribute
    {
        public readonly int[] Posizioni;

        public PositionAttribute(int lista, int listaModifica) { Posizioni = new int[] { lista, listaModifica, 0 }; }
        public PositionAttribute(int lista, int listaModifica, int terza) { Posizioni = new int[] { lista, listaModifica, terza }; }

        public int ListPosition { get { return Posizioni[0]; } }
        public int ListModifyPosition { get { return Posizioni[1]; } }
    }

    /// <summary>The property goes into the object's JSON form.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class JsonAttribute : Attribute
    {
        public readonly bool useProperty;

        public JsonAttribute(bool useProperty) { this.useProperty = useProperty; }
    }

    /// <summary>Views to redraw after the property changes (as csiRefreshMode).</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class RefreshAttribute : Attribute
    {
        public readonly bool bDraw2D, bDraw3D, bExtension;

        public RefreshAttribute(bool bDraw2D, bool bDraw3D = false, bool bExtension = false)
        {
            this.bDraw2D = bDraw2D;
            this.bDraw3D = bDraw3D;
            this.bExtension = bExtension;
        }
    }

    /// <summary>Extended property: shown only when the data editor shows the extended properties.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ExtendedAttribute : Attribute
    {
        public readonly bool bExtended;

        public ExtendedAttribute(bool bExtended) { this.bExtended = bExtended; }
    }

    /// <summary>The property can be chosen for the colour map of a theme.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class FilterColorAttribute : Attribute
    {
        public readonly bool bFilterColor;

        public FilterColorAttribute(bool bFilterColor) { this.bFilterColor = bFilterColor; }
    }

    /// <summary>
    /// How the list editor offers the property's values: Tipo 1 a ';'-separated choice list in
    /// Valori, 2 a "Type.Property" reference, 3 the name of a list of the object.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class RefKeyAttribute : Attribute
    {
        public readonly int Tipo;
        public readonly string Valori;

        public RefKeyAttribute(int tipo, string valori) { Tipo = tipo; Valori = valori; }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class csiFlagsAttribute : Attribute
    {
        public readonly bool[] Flags;

        public csiFlagsAttribute(bool flag1, bool flag2) { Flags = new bool[] { flag1, flag2 }; }
    }
}
