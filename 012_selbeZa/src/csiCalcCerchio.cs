/*
 * Computes the circle through three surveyed points and can write those points back into the
 * drawing as topographic points. The points A, B and C are held as named variables (name, East,
 * North) through the get/setVar store. They are filled from the current CAD selection in init,
 * refreshed from existing points by name on "Aggiorna", or pushed to the drawing on "Disegna".
 * recalc reads the six coordinates and stores the centre and radius in EstCentro, NordCentro and
 * RaggioCentro, which the read-only properties expose.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Common;

namespace selbeZa {
  public class csiCalcCerchio : csiCalcObject {
    private const string catPuntoA = "B) Punto A";
    private const string catPuntoB = "C) Punto B";
    private const string catPuntoC = "D) Punto C";
    private const string catCerchio = "E) Cerchio";
    private const string catCalcolo = "F) Calcolo";
    private const string errDomain = "Impossibile effettuare il calcolo";
    private const string errData = "Dati non validi";
    private const string errInput = "Input non valido";
    /// <summary>
    /// Unlike the other two constructors, this one never calls init, so no point is taken from the
    /// selection.
    /// </summary>
    public csiCalcCerchio(csiComponent component) : base(component, 0) {
    }
    public csiCalcCerchio(csiComponent component, int index) : base(component, index) {
      init();
    }
    public csiCalcCerchio(csiComponent component, int index, bool bInit) : base(component, index) {
      if (bInit) init();
    }
    public override void setDefault() {
      base.setDefault();
    }
    /// <summary>
    /// Pre-fills the three vertices from the selection, but only when this object type has an
    /// associated CAD view and the "c$" selection is not empty. Selected objects fill A, B and C in
    /// order, and each slot is checked on its own: with two points selected, C keeps its previous
    /// values. Only Nome, X and Y are copied; the Z of the selected point is ignored.
    /// </summary>
    public override void init() {
      base.init();
      IEdsCADView cadview = component.getAssociateCADView((int)csiOT.CalcCerchio);
      if (cadview != null) {
        int nsel = component.getCountSelection("c$");
        if (nsel > 0) {
          csiObject[] objects = component.getSelectionObjects("c$", (int)csiOT.PuntoTopografico);
          // getSelectionObjects may give null, so the array is tested before its length is read.
          if (!Object.Equals(objects,null)) {
            if (objects.Length > 0 && objects[0].csiType() == (int)csiOT.PuntoTopografico) {
              setVar("NomeA", objects[0].getVarS("Nome"));
              setVar("EstA", objects[0].getVarD("X"));
              setVar("NordA", objects[0].getVarD("Y"));
            }
            if (objects.Length > 1 && objects[1].csiType() == (int)csiOT.PuntoTopografico) {
              setVar("NomeB", objects[1].getVarS("Nome"));
              setVar("EstB", objects[1].getVarD("X"));
              setVar("NordB", objects[1].getVarD("Y"));
            }
            if (objects.Length > 2 && objects[2].csiType() == (int)csiOT.PuntoTopografico) {
              setVar("NomeC", objects[2].getVarS("Nome"));
              setVar("EstC", objects[2].getVarD("X"));
              setVar("NordC", objects[2].getVarD("Y"));
            }
          }
        }
      } else {
      }
    }
    public override string objectName() {
      return "CalcCerchio";
    }
    public override int csiType() {
      return (int)csiOT.CalcCerchio;
    }
    public override int getIcon(int mode) {
      return 1239;
    }
    /// <summary>
    /// Always returns a non-null dictionary: the base result, or an empty one if the base gives
    /// null. "Disegna" is added only when a CAD view is associated. Its command number is
    /// dict.Count + 1, so with three base commands it gets 4. The title is the dictionary key, so
    /// Add throws if the base already holds a "Disegna" entry.
    /// </summary>
    public override Dictionary<string, csiActionCommand> getCommands() {
      Dictionary<string, csiActionCommand> dict = base.getCommands();
      if (Object.Equals(dict, null)) dict = new Dictionary<string, csiActionCommand>();
      if (!Object.Equals(component.getAssociateCADView((int)csiOT.CalcCerchio), null)) {
        csiActionCommand cmd = new csiActionCommand(component, this);
        cmd.bSend2obj = true;
        cmd.cmd = dict.Count + 1;
        cmd.icon = 1058;
        cmd.ot_type = (int)csiOT.CalcCerchio;
        cmd.title = "Disegna";
        cmd.bDataEditView = true;
        cmd.bDataListView = true;
        dict.Add(cmd.title, cmd);
      }
      return dict;
    }
    public static string[] _ListofInput = new string[] { "AB,BC,AC", "AB,BC,b", "AB,BC,a", "AB,a,b", "AB,a,c" };
    private class objStringConverter : StringConverter {
      public override bool GetStandardValuesSupported(ITypeDescriptorContext context) {
        return true;
      }
      public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) {
        return true;
      }
      public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) {
        return null;
      }
    }
    /// <summary>
    /// The action number is first mapped back to a command key through getCommands. "Aggiorna"
    /// pulls coordinates from the drawing and then still falls through to base.ExecuteAction.
    /// "Disegna" returns true without calling the base. Any other key goes to the base only.
    /// </summary>
    public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3) {
      string key = component.getCommandKey(getCommands(),action);
      if (key.Equals("Aggiorna")) {
        // The lookup is by name; a vertex whose name matches no point keeps its stored
        // coordinates.
        csiPuntoTopografico ptA = (csiPuntoTopografico)component.getObject((int)csiOT.PuntoTopografico,"Nome",NomeA);
        if (ptA != null) {
          EstA = ptA.X;
          NordA = ptA.Y;
        }
        csiPuntoTopografico ptB = (csiPuntoTopografico)component.getObject((int)csiOT.PuntoTopografico, "Nome", NomeB);
        if (ptB != null) {
          EstB = ptB.X;
          NordB = ptB.Y;
        }
        csiPuntoTopografico ptC = (csiPuntoTopografico)component.getObject((int)csiOT.PuntoTopografico, "Nome", NomeC);
        if (ptC != null) {
          EstC = ptC.X;
          NordC = ptC.Y;
        }
      } else if (key.Equals("Disegna")) {
        // Nothing is drawn without an associated view, yet the command still reports true.
        IEdsCADView cadView = component.getAssociateCADView(csiType());
        if (cadView != null) {
          // For each vertex, a point with that name is created at (Est, Nord, 0) with an empty
          // prefix and then renamed, or the existing point is moved. The stored coordinates
          // therefore always win over the drawing.
          csiPuntoTopografico ptA = (csiPuntoTopografico)component.getObject((int)csiOT.PuntoTopografico, "Nome", NomeA);
          if (ptA == null) {
            ptA = csiPuntoTopografico.add(component,"",new point3D(EstA,NordA,0.0));
            ptA.Nome = NomeA;
          } else {
            ptA.X = EstA;
            ptA.Y = NordA;
          }
          csiPuntoTopografico ptB = (csiPuntoTopografico)component.getObject((int)csiOT.PuntoTopografico, "Nome", NomeB);
          if (ptB == null) {
            ptB = csiPuntoTopografico.add(component,"",new point3D(EstB,NordB,0.0));
            ptB.Nome = NomeB; 
          } else {
            ptB.X = EstB;
            ptB.Y = NordB;
          }
          csiPuntoTopografico ptC = (csiPuntoTopografico)component.getObject((int)csiOT.PuntoTopografico, "Nome", NomeC);
          if (ptC == null) {
            ptC = csiPuntoTopografico.add(component,"",new point3D(EstC,NordC,0.0));
            ptC.Nome = NomeC;
          } else {
            ptC.X = EstC;
            ptC.Y = NordC;
          }
          // All three points are redrawn together with the view's current draw mode, only when
          // none of the lookups or creations came back null.
          if (!Object.Equals(ptA,null) && !Object.Equals(ptB, null) && !Object.Equals(ptC, null)) {
            ptA.redraw(cadView.getCsiDrawMode());
            ptB.redraw(cadView.getCsiDrawMode());
            ptC.redraw(cadView.getCsiDrawMode());
          }
        }
        return true;
      }
      return base.ExecuteAction(sender,action,param1,param2,param3);
    }
    /// <summary>
    /// The name of the changed field is ignored: every call recomputes from all six coordinates. If
    /// Topo.calcCerchio3p gives no centre, the previous centre and radius stay in place. The method
    /// reports success in every case.
    /// </summary>
    public override bool recalc(string name) {
      point2D ptA = new point2D(EstA, NordA);
      point2D ptB = new point2D(EstB, NordB);
      point2D ptC = new point2D(EstC, NordC);
      double R = 0.0;
      point2D ptO = Topo.calcCerchio3p(ptA, ptB, ptC, out R);
      if (ptO != null) {
        setVar("EstCentro", ptO.x);
        setVar("NordCentro", ptO.y);
        setVar("RaggioCentro", R);
      }
      return true;
    }
    /// <summary>
    /// The vertex name is the key used to find or create the matching topographic point in
    /// ExecuteAction.
    /// </summary>
    [DisplayName("Nome")]
    [Description("Nome del vertice A")]
    [Category(catPuntoA)]
    public string NomeA {
      get { return getVarS(("NomeA"));}
      set { setVar("NomeA", value); }
    }
    [SdMAttribute(uSdM.m, uSdM.m)]
    [DisplayName("Est/X")]
    [Description("Coordinata Est/X del vertice A")]
    [Category(catPuntoA)]
    [Decimal(4)]
    [TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double EstA {
      get { return getVarD("EstA"); }
      set { setVar("EstA",value); }
    }
    [SdMAttribute(uSdM.m, uSdM.m)]
    [DisplayName("Nord/Y")]
    [Description("Coordinata Nord/Y del vertice A")]
    [Category(catPuntoA)]
    [Decimal(4)]
    [TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double NordA {
      get { return getVarD("NordA"); }
      set { setVar("NordA",value); }
    }
    [DisplayName("Nome")]
    [Description("Nome del vertice B")]
    [Category(catPuntoB)]
    public string NomeB{
      get { return getVarS("NomeB"); }
      set { setVar("NomeB", value); }
    }
    [SdMAttribute(uSdM.m, uSdM.m)]
    [DisplayName("Est/X")]
    [Description("Coordinata Est/X del vertice B")]
    [Category(catPuntoB)]
    [Decimal(4)]
    [TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double EstB {
      get { return getVarD("EstB"); }
      set { setVar("EstB", value); }
    }
    [SdMAttribute(uSdM.m, uSdM.m)]
    [DisplayName("Nord/Y")]
    [Description("Coordinata Nord/Y del vertice B")]
    [Category(catPuntoB)]
    [Decimal(4)]
    [TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double NordB {
      get { return getVarD("NordB"); }
      set { setVar("NordB", value); }
    }
    [DisplayName("Nome")]
    [Description("Nome del vertice C")]
    [Category(catPuntoC)]
    public string NomeC {
      get { return getVarS("NomeC"); }
      set { setVar("NomeC", value); }
    }
    [SdMAttribute(uSdM.m, uSdM.m)]
    [DisplayName("Est/X")]
    [Description("Coordinata Est/X del vertice C")]
    [Category(catPuntoC)]
    [Decimal(4)]
    [TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double EstC {
      get { return getVarD("EstC"); }
      set { setVar("EstC", value); }
    }
    [SdMAttribute(uSdM.m, uSdM.m)]
    [DisplayName("Nord/Y")]
    [Description("Coordinata Nord/Y del vertice C")]
    [Category(catPuntoC)]
    [Decimal(4)]
    [TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double NordC {
      get { return getVarD("NordC"); }
      set { setVar("NordC", value); }
    }
    /// <summary>
    /// Read-only, filled only by recalc; the same holds for NordCentro and RaggioCentro.
    /// </summary>
    [SdMAttribute(uSdM.m, uSdM.m)]
    [DisplayName("Est/X")]
    [Description("Coordinata Est/X del centro")]
    [Category(catCerchio)]
    [Decimal(4)]
    [TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double EstCentro {
      get {
        return getVarD("EstCentro");
      }
    }
    [SdMAttribute(uSdM.m, uSdM.m)]
    [DisplayName("Nord/Y")]
    [Description("Coordinata Nord/Y del centro")]
    [Category(catCerchio)]
    [Decimal(4)]
    [TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double NordCentro {
      get {
        return getVarD("NordCentro");
      }
    }
    [SdMAttribute(uSdM.m, uSdM.m)]
    [DisplayName("Raggio")]
    [Description("Raggio del cerchio")]
    [Category(catCerchio)]
    [Decimal(4)]
    [TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double RaggioCentro {
      get {
        return getVarD("RaggioCentro");
      }
    }

  }
}
