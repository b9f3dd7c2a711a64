/*
 * Declares the CAD view contract IEdsCADView together with grouping, conversion, menu and
 * simulation contracts, a generic string-to-object delegate, and the module and chart-type enums.
 * IEdsCADView extends IEdsDrawView with drawing primitives, style setters, coordinate transforms,
 * point and object selection, and object-insertion commands. Objects implementing ICsiObject
 * receive it in redraw. Many members come as overload sets or Start/Add/End trios, so callers pick
 * a variant by the data they hold.
 */
using System;
using System.Collections.Generic;


using Microsoft.Win32;
using System.Drawing;
using System.Drawing.Imaging;
using Newtonsoft.Json;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using DocumentFormat.OpenXml.Office.CustomUI;
using System.ComponentModel;
using selbeZa._csiClasses;

namespace selbeZa
{
    #region interfaces

  /// <summary>
  /// Elements are read and saved as arrays but set from a single string. remove, up and down take
  /// an integer position and report success as bool.
  /// </summary>
  public interface IGroup
    {
      csiObjectInSelection[] getElements();
      void setElements(string selection);
      void saveElements(csiObjectInSelection[] list);
      bool remove(int c);
      bool up(int c) ;
      bool down(int c);
    }

 /// <summary>
 /// Converts one way: CSV text goes in through readCSV and XML text comes out through writeXML.
 /// </summary>
 public interface ICsiConvert
 {
  void readCSV(string csv_string);
  string writeXML();
 }

 public interface ICsiMenu
 {
  void updateMenu(string topic, object o, object view);
 }

 /// <summary>
 /// Extends IEdsDrawView, so a CAD view also carries the layer, link and redraw members declared
 /// there. getLayers() here overloads the filename-taking getLayers inherited from it.
 /// </summary>
 public interface IEdsCADView : IEdsDrawView
 {
  void onTags();
  bool is3D();
  void setFocus();
  double[] getPoint();
  void saveAs(string FileName);
  void saveAs();
  void save();
  void export();
  void print();
  string[] getLayers();
  List<point3D> getPointsOnLayer(string layerName, bool bAvgMode);
  void applyFilterColor(csiObject csiChildObj, string parameter, string range);
  void applyFilterColor();
  void clearFilterColor();
  void addCilindro(double x, double y, double z, double raggio, double h);
  void changeCADOptions(int mode);
  void add3DPipe(double[,] points, double radius);
  void add3DWall(double[,] points,double wallWidth, double wallHeight, int align, List<Apertura3D> apertureList);
  void addSolidoEstruso(double[,] points, double tickness);
  void addMText(double x1, double y1, string text, double h);
  void addLeader(double[] points, string text, double dimFreccia, double dimText);
    /// <summary>
    /// Each point array is paired with its own count: npoints for points and nonpoints for
    /// nopoints.
    /// </summary>
    int addGroundSurface(double[,] points, int npoints, bool bFillGradient, bool bCdL, double passoCdL, double[,] nopoints, int nonpoints);
  double getZSurface(double x, double y);
  void removeSurface(); 
  void activateTheme(bool active);
  string addImage(double x, double y, string imageName, double scale, double angle);
  string addBlock3d(double x, double y, double z, string blockName, double xscale, double yscale, double angle, string objLink, bool bSetOrigin);
    /// <summary>
    /// Same as the previous overload plus a dictionary of string attribute tags and values.
    /// </summary>
    string addBlock3d(double x, double y, double z, string blockName, double xscale, double yscale, double angle, string objLink, bool bSetOrigin, Dictionary<string, string> attributes);
  void addAttrib(string tag, string Value);
  void addLine(double x1, double y1, double x2, double y2);
  void addInfinityLine(double x0, double y0, double angle);
  void addCircle(double x1, double y1, double r);
  void addArc(double x1, double y1, double r, double startAngle, double endAngle);
  void addEllipse(double x1, double y1, double axis1, double axis2);
  void addRectangle(csiColor brushColor, string brushHatch, double x, double y, double B, double H, double alfa);
  bool addBlockClipped(double xo, double yo, string blockName, double xscale, double yscale, double angle, point3D[] boundary);
  /// <summary>
  /// A polyline can be drawn in one call from a polyline2D, a Polygon or a point2D array, or built
  /// up through the Start/Add/End members that follow, where Start receives a max count and End the
  /// close flag.
  /// </summary>
  string polyline(csiColor brushColor, string brushHatch, polyline2D pline);
  void addPolyline(csiColor brushColor, string brushHatch, point2D[] points, bool bClose);
  void polyline(csiColor brushColor, string brushHatch, Polygon poly);
  void polylineStart(csiColor brushColor, string brushHatch, int max);
  void polylineAdd(double x, double y);
  string polylineEnd(bool bClose);
  void polyline3DStart(csiColor brushColor, string brushHatch, int max);
  void polyline3DAdd(double x, double y, double z);
  string polyline3DEnd(bool bClose);
    /// <summary>
    /// The SplineFlag overload extends the bool-only End, and multiline3DEnd follows the same pair.
    /// </summary>
    string polyline3DEnd(bool bClose, int SplineFlag);
  void multiline3DStart(csiColor brushColor, string brushHatch, int max);
  void multiline3DAdd(double x, double y, double z);
  string multiline3DEnd(bool bClose);
 string multiline3DEnd(bool bClose, int SplineFlag);
  string getActiveMLStyle();
  void setActiveMLStyle(string name);
  void setMLAlign(int align);
  string polylineMesh(double elev, bool border);
  void addText(double x1, double y1, string text, double h);
  void insertText(string text);
  void misureH(double x, double y, double h, double[] d);
  void misureV(double x, double y, double h, double[] d);
  void addRectangle3D(double x, double y, double z, double l, double w, double h, double a);
  void addTrapezio3D(double x, double y, double z, double l, double w, double h1, double h2, double a);
  void add3DFace(double x1, double y1, double z1, double x2, double y2, double z2, double x3, double y3, double z3, double x4, double y4, double z4);
  void add3DPolyface(point3D[] baseface, point3D[] topface);
  /// <summary>
  /// Three ways to build a polyface: matching base and top outlines, or a shared point list with a
  /// faces index matrix and an ops array, optionally with one true color.
  /// </summary>
  void add3DPolyface(point3D[] points, int[,] faces, string[] ops);
  void add3DPolyface(point3D[] points, int[,] faces, string[] ops, csiColor trueColor);
  void setRotation(double alpha);

  void setTextHeight(double h);
  string setTextStyle(string s);
  void setTextJustify(HTextJustifyStyle hmode, VTextJustifyStyle vmode);
  /// <summary>
  /// setTextStyle, setColor and setPenStyle hand back a value of the type they take; every other
  /// setter in this contract returns void.
  /// </summary>
  csiColor setColor(csiColor color);

  void setDimension(double x1, double y1, double x2, double y2, double x3, double y3);
  void setMisure(double factor, int dec);
  void setHatch(string hatchBlock, double hatchScale, double hatchAngle);
  void setFill(csiColor brushColor, string brushHatch, int trasparency);
  void setPenWidth(double width);
  PenStyle setPenStyle(PenStyle ps);
  void setLTScale(double scale);

  void createDraw(); 
  /// <summary>
  /// getGlobal returns a csiRifInfo, the type this overload accepts, so a transform read out can be
  /// passed back unchanged.
  /// </summary>
  void setGlobal(double x, double y, double sc, double alfa);
  void setGlobal(csiRifInfo rif);
  csiRifInfo getGlobal();
  void setLimits(double x1, double y1, double x2, double y2);
  double getRotation();
  double getTextHeight();
  csiColor getColor();
  double getPenWidth();
  double[] getBoundingBox(bool bRel);

  void setLinkModel(int model);
  csiObjectLink getLastObject();
  point3D[] getObjectPolyline(string title);
  /// <summary>
  /// The out parameter returns a link string alongside the points, which IEdsGISView's version
  /// lacks.
  /// </summary>
  point3D[] selectObjectPolyline(string title, bool bDelete, out string link);
  csiObjectLink[] selectLinkObjects(string title);
  csiObjectLink selectLinkObject(string title);
  void editPolyline(int ot_type, int objID);
  int getDrawMode();
  bool isShowChildreen();
  void setShowChildreen(bool bShow);

  void setCsiObject(string parameters);
  void setObjectSel(csiObject obj);
  void setPtMode(int mode);
  void setPtSize(double size);
  int getGripSize();
  void addPoint(double x, double y);
  void addPoint(double x, double y, Bitmap image);
  double[] movePoint(double[] pt);
  /// <summary>
  /// Overload of the parameterless getPoint above; both return a double array.
  /// </summary>
  double[] getPoint(string label);
  double[] getRectangle(string label);
  double[] getRelativePoint(string label);
  void setViewMode(int ot_type, int mode);
  int getViewMode(int  ot_type);
  bool checkFilterColor();
  int getFilterColorObject();
  string getFilterColorParameter();
  csiColor getFilterColor(double value);
  csiColor getNotFilterColor();
  /// <summary>
  /// selectObject(int, int), selectObject(string, int) and SelectObject(int, int) at the end are
  /// three distinct members because C# names are case-sensitive. They return bool, csiObject and
  /// void respectively.
  /// </summary>
  bool selectObject(int ot_type, int objID);
  bool getShowBackgroundObjects();
  void zoomAll();
  void zoom(ZoomMode mode);
  void pan();
  void activateBackground(bool bSfondo);
  /// <summary>
  /// input is passed by ref, so the implementation can read a value the caller supplies and
  /// overwrite it. The bool result is separate from that string.
  /// </summary>
  bool getInput(string format, string prompt, ref string input);
  void sendToBack();
  void setCurrentPoint(point3D pt);

  void setLayers();
  void getPosition();
  void getDist();
  void setOSNAP();
  void startFilterColor();
  void setTextStyles();
  void setPointStyles();
  void setDimStyles();
  void setMLineStyles();
  void onTema();
  void viewExternalEditor();
  void viewDefaultEditor();
  void toogleCommandLine();
  void insertView();
  void goFirst();
  void goPrevious();
  void goNext();
  void goLast();
  void viewPropertyObject(bool bCtrl);
  void viewObjectOption();
  void setBackground();
  void toogleBackground();
  void onAction(string key);
  void onCreate(string tag);
  void onChildAction(string key);
  void onCadCommand(string cmd);
  void onViewModeCommand(int viewMode, string viewModeName);
  void onDataExplorer();
  void addView(string name, double xo, double yo, double alfa, double scx, double scy);
  /// <summary>
  /// addView, startView and removeView address views by name, while endView takes no name.
  /// </summary>
  bool startView(string name);
  void endView();
  void removeView(string name);
  bool exportDTM(string layName, string filename);
  bool insertNewObjectByArea(csiObject csiObj, string shapes, bool bComplete);
  /// <summary>
  /// These insertion members take the request without ref, so unlike ICsiPolyline.setLocation they
  /// cannot replace the caller's variable.
  /// </summary>
  void insertNewObjectByPoint(csiObject csiObj, bool bComplete, csiObject.csiNewObjectRequest req);
  void insertNewObjectByLine(csiObject csiObj, bool bComplete);
    bool insertNewObjectByMultiline(csiObject csiObj, double width, bool bClose, bool bComplete, csiObject.csiNewObjectRequest req);
  void insertNewObjectByBlock(csiObject csiObj, bool bComplete);
  bool insertNewObjectByPolyline(csiObject csiObj, bool bClose, bool bComplete, csiObject.csiNewObjectRequest req);
  bool insertNewObjectsFromPolylines(int ot_type, bool bClose, bool bComplete, csiObject.csiNewObjectRequest req);
  bool insertNewObjectsPointsByEntities(int ot_type, bool bClose, bool bComplete, csiObject.csiNewObjectRequest req);
  bool insertNewObjectsPolylinesByEntities(int ot_type, bool bClose, bool bComplete, csiObject.csiNewObjectRequest req);
  bool insertNewObjectsPointsByLayer(int ot_type, bool bClose, bool bComplete, csiObject.csiNewObjectRequest req);
  bool insertNewObjectByRectangle(csiObject csiObj, bool bComplete);
  bool insertNewObjectByCircle(csiObject csiObj, bool bComplete);
  void quotaObjects(string title);
  void insertNewSection(csiObject csiObj);
  point3D[] getObjectLine();
  double areaObjects(string title);
  double[] getLine(string label1, string label2);
  point3D getSelectPoint();
  void HighlightsElement(int ot_type, int ID);
  void updateSection(csiObject csiObj);
  csiObject selectObject(string title, int ot_type);
  string addBlock(double x, double y, string blockName, double xscale, double yscale, double angle);
  
       void SelectObject(int ot_type, int objID);
  }

 #endregion

 #region misc
  /// <summary>
  /// Any method with one string parameter and a T result can be assigned to this delegate.
  /// </summary>
  public delegate T createGElem<T>(string s);
  #endregion

  public interface ISimulationObject
 {
  string[] getSimulationParameters();
  }
 /// <summary>
 /// Values are explicit. 20 and 25 have no member, so casting those integers gives an unnamed value
 /// whose ToString is the number. Null is -1, and the Old members are the negatives of FgnNet (2),
 /// AcqNet (4) and DefNet (28).
 /// </summary>
 public enum csiModules
  {
  Null = -1,
  Library=0,
  Canali=1,
  FgnNet=2,
  PrfLon=3,
  AcqNet=4,
  ElePrz=5,
  ComMet=6,
  Plinti=7,
  EdiMur=8,
  LegPio=9,
  PrfCor=10,
  MuriSostegno=11,
  AnaPrz=12,
  VerCA=13,
  CalPar=14,
  Pali=15,
  CalSol=16, 
    SicPlan=17,
  TraRet=18,
  EvnoVo=19,
  GesStu=21,
  GesPar=22,
  EdiCA=23,
  StaPen=24,
  GesCan=26,
  ConLav=27,
  DefNet=28,
  AcqNetPrv=29,
  FgnNetPrv=30,
  EdiMod=31,
  CondInt=32,
  EdsLibrary=33,
  NetMod=34,
  ImpScarBianche=35,
    ImpScarNere = 36,
    ImpIdr = 37,
    TabMil = 38,
    StiImm = 39,
    KALDO = 40,
    CUPOLEX = 41,
    StruCalc = 42,
    HydroCalc = 43,
    Dicho = 44,
    CalDef = 45,
    EdiTerm = 46,
    ImpAnt =47,
    MultiDomain = 48,
    StudioTools = 49,
    ImpCalc =50,
    Gare =51,
    PrfLonAcq =52,
    PrfLonFgn =53,
    PrfLonDef= 54,
    GeoCalc=55,
    FgnNetPub=56,
    AcqNetPub=57,
    Container = 58,
    CivilNet =59,
    ManPlan =60,
    ManPlanAcq=61,
    ManPlanFgn=62,
    BIM=63,
    Kondomenia=64,
    CityModel=65,
    Reti=66,
    IrrNet =67,
    ImpTerm =68,
    ImpGas = 69,
    ImpElectr = 70,
    TopoCalc = 71,
    GlobalManager = 72,
    GreenTools = 73,
    RileDoc =74,
    SII =75,
    DepMod=76,
    ImpDep=77,
    ImpresaTools =78,
    SafetyTools = 79,
    City =80,
    Catasto=81,
    DTM =82,
    Topografia=83,
    Chrono=84,
    DefNetPub=85,
    POS=86,
    Parking = 87,
    Curricula=88,
    Lamina = 89,
    SWMM = 90,
    MultiModel = 91,
    BuildMod = 92,
    IdrNet = 93,
    EleNet = 94,
    RoadNet = 95,
    GasNet = 96,
    SolLgn = 97,
    Camini = 98,
    ApeVani = 99,
    RisFulm = 100,
    TerrainMod = 101,
    GasNetPub = 102,
    APManagement = 103,
    PrjManagement = 104,
    TALED =105,
    BlocchiAncoraggio = 106,
    CapriateAcciaio = 107,
    PrgStr=108,
    RetiPressione = 109,
    HECRAS  = 110,
    HydroTools = 111,
    VerIdr =112,
    SolAcc = 113,
    GesImp = 114,
    ContLav = 115,
    DL =116,
    Invarianza =117,
    Scada =118,
    DisegnoPozzetti =119,
    EvnoVoIdraulica = 120,
    WeltetiaStudio = 121,
    AssetManagement = 122,
    RetiDeflusso = 123,
    OldFgnNet=-2,
    OldAcqNet=-4,
    OldDefNet = -28
    }
  /// <summary>
  /// Members have no explicit values, so they number from 0 in order: Point is 0, Pie 17 and
  /// Pyramid 34. Stackedbar100 and kagi keep their lower-case letters, so a case-sensitive
  /// Enum.Parse needs that exact spelling.
  /// </summary>
  public enum csiChartType
 {
  Point,
  FastPoint,
  Bubble,
  Line,
  Spline,
  StepLine,
  FastLine,
  Bar,
  StackedBar,
  Stackedbar100,
  Column,
  StackedColumn,
  StackedColumn100,
  Area,
  SplineArea,
  StackedArea,
  StackedArea100,
  Pie,
  Doughnut,
  Stock,
  CandleStick,
  Range,
  SplineRange,
  RangeBar,
  RangeColumn,
  Radar,
  Polar,
  ErrorBar,
  BoxPlot,
  Renko,
  ThreeLineBreak,
  kagi,
  PointAndFigure,
  Funnel,
  Pyramid
  }
}
