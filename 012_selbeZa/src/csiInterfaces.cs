/*
 * Declares contracts with no implementation: geometric objects that refresh and redraw into a CAD
 * view, resources and activities, pluggable sub-components, and a family of views rooted at
 * IEdsView. The geometry contracts build on ICsiObject. The draw, chart, list and edit views build
 * on IEdsView, with IEdsGISView layered over IEdsDrawView. Objects and views meet through shared
 * parameter types such as csiObject, csiDrawMode and csiComponent, so changing a signature here
 * affects every implementer at once.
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
using selbeZa._csiClasses;

namespace selbeZa
{
    /// <summary>
    /// Root of the point, line, circle, arc, polyline and ellipse contracts. redraw takes an
    /// IEdsCADView as its target.
    /// </summary>
    public interface ICsiObject
  {
	int csiType();
	int getID();
	void refresh();
	void redraw(IEdsCADView view);
  }

 
  /// <summary>
  /// Vertices are addressed by integer index for both moving and reading. Unlike
  /// ICsiPoint.getPoint, getPoint here needs that index.
  /// </summary>
  public interface ICsiLine:ICsiObject
 {
  void moveVertex(csiDrawMode mode, int index, double dx, double dy);
  point3D getPoint(int index);
  }

    /// <summary>
    /// Listing ICsiPoint and ICsiObject again changes nothing, since ICsiCircle already inherits
    /// both. An arc is therefore usable wherever a circle or a point is expected.
    /// </summary>
    public interface ICsiArc : ICsiCircle, ICsiPoint, ICsiObject
    {
        void setStartAngle(double angle);
        void setEndAngle(double angle);
    }
    /// <summary>
    /// Besides its own center and radius members, a circle inherits moveLocation and getPoint from
    /// ICsiPoint, so implementers must supply both sets.
    /// </summary>
    public interface ICsiCircle : ICsiPoint, ICsiObject
    {
        void moveCenter(csiDrawMode mode, double x, double y);
        point3D getCenter();
        void setCenter(point3D center);
        void setRadius(double radius);
    }
    public interface ICsiPoint:ICsiObject
 {
  void moveLocation(csiDrawMode mode, double dx, double dy);
  point3D getPoint();
  }
 public interface ICsiPolyline : ICsiObject
  {
    void setFirstPointVertex(csiDrawMode mode, int index);
    void moveVertex(csiDrawMode mode, int index, double dx, double dy);
    void removeVertex(int index);
    point3D getVertex(int index);
    void insertVertex(csiDrawMode mode, int index, double x, double y); 
    void insertVertexRelative(csiDrawMode mode, int index, double dx, double dy);
    void invertVertex();
    /// <summary>
    /// Takes the coordinate array explicitly, in the same point3D[] shape that loadCoords returns.
    /// </summary>
    int getNearestVertex(csiDrawMode mode, point3D[] coords, double x, double y, bool bLocal);
    string checkOperation(csiDrawMode mode, csiPolylineOperation op);
    double getLunghezza(bool b3D);
    point3D[] loadCoords(int drawmode);
    /// <summary>
    /// X, Y and Z are parallel arrays. The request is passed by ref, so an implementer can replace
    /// the caller's csiNewObjectRequest variable, not only change it.
    /// </summary>
    bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z, ref csiObject.csiNewObjectRequest req, int index);
    double getProg(int v, bool b3D);
  }

 /// <summary>
 /// Has the same center members as ICsiCircle but does not inherit from it, so an ellipse cannot be
 /// passed where an ICsiCircle is required.
 /// </summary>
 public interface ICsiEllipse:ICsiObject
 {
  void moveCenter(csiDrawMode mode, double x, double y);
  point3D getCenter();
  void setCenter(point3D center);
  void setAxis1(double value);
  void setAxis2(double value);
 }


 public interface ICsiResource
 {
  string getLink();
  string getDescrizione();
  string getUdm();
  string getTipologia();
  double getCosto();
 }
 public interface ICsiActivity
 {
  int[] getResourceTypes();
  ICsiResource[] getResources(int ot_type);
  void addResource(ICsiResource res);
  }
 /// <summary>
 /// Shape and parameters are written together by setSezIdr but read back through separate getters.
 /// </summary>
 public interface ICsiSezIdr
 {
 string getSezIdrForma();
 double[] getSezIdrParameters();
 void setSezIdr(string forma, double[] parameters);
 }
 /// <summary>
 /// The ToString declaration is already met by System.Object's ToString, so implementers compile
 /// without defining it; only an override changes the result.
 /// </summary>
 public interface ISubComponent
  {
  void setComponent(csiComponent component);
  void registerObjects();
  csiObject getObject(int ot_type, int index, bool bInit);
  bool ExecuteAction(object sender,int action, int param1, int param2, string param3);
  void OnLoad(bool bNew);
  string printDocument(int index, string title, int mode);
  string getStatusInfo();
  void initializeAccessSchema();
  string getExtendedProperty(csiObject csiObj, string propertyName, string parameters);
  void initWizardData(Object data);
  void applyWizardData(Object data);
  void setDefault(csiObject csiObj);
  Object getCalc(int index);
  int[] getDataTypesExplore();
  /// <summary>
  /// commands is passed by ref, so an implementation may swap in a new dictionary as well as edit
  /// its entries.
  /// </summary>
  void updateCommands(csiObject csiObj, ref Dictionary<string,csiActionCommand> commands);
  string getObjectName();
  string ToString();
  }
 public interface ICsiViewObject
 {
  List<string> getViewMode(int drawmode);
  bool includiInTavola();
 }
 /// <summary>
 /// Links can be set by object type plus ID or by a link string. removeLink and LocalizeElement use
 /// only the type-plus-ID form.
 /// </summary>
 public interface IEdsDrawView : IEdsView
 {
   object getObjectDraw();

  void setTooltip(string s);
  csiDrawMode getCsiDrawMode();
  void setLink(int ot_type, int objID);
  
  void setLink(String link);
  void prompt(string description);
  void redraw();
  void regen();
  void addLayer(String Name, csiColor color, int style, bool bOn);
  String changeLayer(String Name);
  bool onLayer(String Name, bool bOn);
  bool isFrozenLayer(string Name);
  bool isOnLayer(string Name);
  void eraseLayers(string[] names);
  string[] getLayers(String filename);
  void removeLink(int ot_type, int objID);
  string getCsiObject();
  void LocalizeElement(int ot_type, int ID, bool bZoom);
  void setOptions(object options);
 }
  public interface IEdsChartView : IEdsView
  {
    void addSerie(string Nome, string tipo);

    }
  public interface IEdsListView:IEdsView
  {
  void onTags();
  void onChangeMainFilter(string cmd);
  void setSelectionFilters();
  bool checkFilter(string filter);
  void addFilter(string filter);
  void removeFilter(string filter);
  string getFilter(int mode);
  string getOrder(int mode);
  void newElement();
  void removeElement();
  void undo();
  void redo();
  void search();
  void logicUp();
  void logicDown();
  int getMode();
}
 public interface IEdsLocation
 {
  string getDescriptionLocation();
  double[] getLatLonLocation();
  string getLinkLocation();
 }
 public interface IContainerEdsView
 {
  IEdsView getEdsView();
 }
  /// <summary>
  /// Quantities can be looked up either by link string or by a csiTipologia value.
  /// </summary>
  public interface IEdsResourceContainer
  {
  double getQuantity(string link);
  double getQuantity(csiTipologia resource);
  }
 public interface IEdsTreeObject
 {
   string[] getVarsLevel();
   string getVarPos();
  int[] getIconsLevel();
  void reOrder(int pos);
 }
 /// <summary>
 /// Root of the view contracts. getData has overloads for a csiObject and a csiOpenViewInfo, while
 /// setData accepts only a csiObject.
 /// </summary>
 public interface IEdsView
  {
  object getComponent();
  void deleteCsiRef(csiComponent component);
  int getTypeView();
  void RefreshView();
    void RefreshView(csiObject obj);
  void ActivateView();
 void OnSaveAsProject();
 int getObjType();
 void CloseView();
 void getData(csiObject csiObj);
 void getData(csiOpenViewInfo obj);
 void setData(csiObject csiObj);
  IEdsView getAssociateView();
  void ToogleMDI();
}
 public interface IEdsEditView :IEdsView
  {
  csiObject getObj();
  void setObj(csiObject csiObj);
  void execCommand(string key);
  }
    /// <summary>
    /// Sibling of IEdsCADView under IEdsDrawView. Several members match by name, yet a GIS view
    /// cannot be passed where IEdsCADView is required, and its points are given as lat/lng pairs.
    /// </summary>
    public interface IEdsGISView : IEdsDrawView
    {
        void onChangeTypeMap();
        void onModifyCurrentSelection();
        void onEraseCurrentSelection();
        void addPoint(double lat, double lng);
        void addPoint(double lat, double lng, Bitmap image);
        void addPolyline(csiColor color, int width, point2D[] points);
        void addPolygon(csiColor color, csiColor brushColor, string brushHatch, point2D[] points);
        void addLine(point2D[] points);
        void addPolygon(point2D[] points);
        double[] getBoundingBox(bool bRel);


        void setLinkModel(int model);
        csiObjectLink getLastObject();
        point3D[] getObjectPolyline(string title);
        /// <summary>
        /// Unlike IEdsCADView.selectObjectPolyline, this version has no out parameter returning the
        /// link.
        /// </summary>
        point3D[] selectObjectPolyline(string title, bool bDelete);
        csiObjectLink[] selectLinkObjects(string title);
        csiObjectLink selectLinkObject(string title);
        void editPolyline(int ot_type, int objID);
        void setCsiObject(string parameters);

        double[] movePoint(double[] pt);
        double[] getPoint(string label);
        double[] getRectangle(string label);
        double[] getRelativePoint(string label);
        void setViewMode(int ot_type, int mode);
        int getViewMode(int ot_type);
        bool selectObject(int ot_type, int objID);
        bool getShowBackgroundObjects();
        void zoomAll();


        void ZoomToContainer();
        void ToogleContainer();
        void ExportToGE();
        void SetToContainer();

        void onAction(string key);
        void onChildAction(string key);
        void onCreate(string tag);
    }
 /// <summary>
 /// csiType and getID repeat ICsiObject's signatures, but the interfaces are unrelated, so neither
 /// can stand in for the other.
 /// </summary>
 public interface ISezioneEMTrasporto
 {
  int csiType();
  int getID();
  void setLink(string Link, string LinkPos);
 }

 public interface IDataNode
 {
 int getLevel();
 int getType();
 string getCaption();
 int getImage();
 }
 public interface ITaskManager
 {
 void RemoveDomain(csiComponent cmp);
 string GetArchivioPath(string tipo);
 csiApp GetApp();
 csiComponent OpenArchivio(string tipo);
 string GetEdsPath();
 string GetApplicationCode();
 bool IsDebug();
 object GetMainForm();
 }
 /// <summary>
 /// Internal, so only code in this assembly can implement or call it. Data, command and result all
 /// travel as strings.
 /// </summary>
 internal interface ICsiCalc
 {
  void csiSetData(string jsonData);
  void csiCalc(string jsonCmd);
  string csiGetResult();
  }
 public interface IAssociable
 {

  string getAssociationName();

  }
 public interface IComputable
 {

 string getArticolo();
 double resolveCriterioComputo(csiCriterioComputo criterio);
 /// <summary>
 /// addRigoComputo takes a csiVoceComputo, the type addVoceComputo returns, so the two can be
 /// chained with the same criterio.
 /// </summary>
 csiVoceComputo addVoceComputo(csiComponent component, csiCriterioComputo criterio);
 csiRigoComputo addRigoComputo(csiComponent component, csiVoceComputo voce, csiCriterioComputo criterio);

}
 

 public interface IObjectEditor
 {
  string objectName();
  object[] getClassObjects(object parentObj, bool bArchivio);
  object[] getObjects(object parentObj, string className, bool bArchivio);
  object getDefaultClass(string tipo);
  object getCurrentClass(string tipo);
  csiSwapData getSwap();
  double calc(object sender, string varname, double value);
  string find(object sender, string varname, string value);
  bool isArchivio();
  int getArchivioMode(string key);
  object getObjectByName(string varname, string name);
  }
 public interface IConfigurableContainer
 {
 string[] getConfigurationElementsForModify();

 }
 public interface IConfigurableElement
  {
  string[] getConfigurationParametersForModify();
  string[] getConfigurationParametersForCompare();
  }
 public interface IBill
 {
  string getBillName();
  string getVarDARE();
  string getVarAVERE();
  }
}
