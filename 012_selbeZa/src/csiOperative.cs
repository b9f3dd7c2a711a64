/*
 * Declares enums for text justification, intersection tests, pen styles, standard and calculation
 * actions, icon codes, view planes, polyline edits and zoom modes. Those without explicit values
 * count up from 0 in declaration order.
 */
using Microsoft.Win32;
using System.Drawing.Imaging;
using Newtonsoft.Json;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using DocumentFormat.OpenXml.Office.CustomUI;
using selbeZa._csiClasses;

namespace selbeZa
{
#region enumerativi
 /// <summary>
 /// def is 0, so a default-initialised field gets def.
 /// </summary>
 public enum HTextJustifyStyle
  {
  def,
  left,
  center,
  right
  }
 public enum VTextJustifyStyle
  {
  def,
  baseline,
  bottom,
  top
  }

 public enum PolyInterseca
  {
  no_estremi,
  si_estremi
  }
 public enum ResInterseca
  {
  no,
  si,
  estremo,
  estremo_comune,
  sovrapposti
  }
 public enum PenStyle
  {
  solid,
  dash,
  dot,
  dashdot,
  invisible
  }
  /// <summary>
  /// Numbering starts at 1, so default(csiStandardAction) equals 0 and matches no member.
  /// </summary>
  public enum csiStandardAction
  {
    act_draw = 1,
    act_draw3D = 2,
    act_showtipologie = 3,
    act_showparameters = 4,
    act_calculate = 5,
  }
  public enum csiCalcAction
  {
    ot_VerificaIdraulica = 1001,
    ot_CheckVerificaIdraulica = 1002,
  }
  public enum csiIcon
  {
    draw = 1058,
    calc = 1055,

  }


  public enum ViewMode
  {
    planeXY,
    planeYZ,
    planeXZ,
    view3D,
  }

  /// <summary>
  /// ICsiPolyline.checkOperation takes one of these.
  /// </summary>
  public enum csiPolylineOperation
  {
    insert,
    move,
    remove
  }

  public enum ZoomMode
  {
    previous,
    window,
    all,
    extend,
    zin,
    zout,
    zobject
  }
#endregion
}
