/*
 * Connects a VectorDraw CAD control (CsiDraw) to the application's csiObject model for one drawn
 * object, csiObjDraw. Figures are tied to model objects through labels of the form "type.ID" or
 * "model.type.ID", which removeLink, modifyObjects, getCsiObject and getSelObject build or parse.
 * OnViewLoad registers the view with the component, loads csiObjDraw and its csiCadInfo settings
 * (object type 301) and regenerates; OnViewClose writes the settings back and unregisters. Menu
 * and object commands pass through executeCommand and executeObjectCommand, which set bCmdLoop and
 * show prompts while an action runs. getCsiDrawMode builds a new draw-mode snapshot of the view
 * state on every call, used for drawing, vertex moves and undo entries.
 */
using System;
using System.Linq;
using VectorDraw.Actions;
using VectorDraw.Geometry;
using VectorDraw.Professional.BlockPalette;
using VectorDraw.Professional.CmdLine;
using VectorDraw.Professional.Components;
using VectorDraw.Professional.Constants;
using VectorDraw.Professional.ConstantTable;
using VectorDraw.Professional.Control;
using VectorDraw.Professional.Dialogs;
using VectorDraw.Professional.EventArguments;
using VectorDraw.Professional.EventHandling;
using VectorDraw.Professional.Memory;
using VectorDraw.Professional.ObjectComparers;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdCommandLine;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdImageSettings;
using VectorDraw.Professional.vdLayOuts;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Professional.vdStyles;
using VectorDraw.PropertyGrid;
using VectorDraw.Render;
using VectorDraw.Serialize;
using VectorDraw.TrueType.TT;
using selbeZa;
using Image = System.Drawing.Image;
using Point = System.Drawing.Point;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using VectorDraw.Professional.Dialogs.PlotDialog;
using VectorDraw.Professional.Command;
using csiForms;
using VectorDraw.Professional.vdCollections.CommandLine;

namespace lorveTro
{
	// summary:
	// Definizioni delle proprietà del oggetto di tipo vista per la gestione delle operazioni CAD.
	public partial class edsCADView: IEdsCADView
	{
		/// <summary>
		/// Moves one vertex of the selected polylines or lines by a user-drawn segment from the
		/// grabbed point to the target point. At least one selected figure is required before the
		/// segment is asked for.
		/// </summary>
		public void moveVertex()
		{
			//recupera l'area selezionata
			if (getSelectionCount(1) == 0)
			{
				csiActionCommand.ShowMessage(component, this, "Selezionare almeno un elemento");
				return;
			}
			double[] pt = getLine("Seleziona e sposta il vertice:", "");
			prompt("");
			// A null result from getLine ends the command with no change; otherwise pt holds
			// x1,y1,x2,y2 of the drawn segment.
			if (Equals(pt, null))
				return;
			// The segment ends are copied into the point1 and point2 fields, and point1 is then
			// passed to the grip lookup below.
			point1[0] = pt[0];
			point1[1] = pt[1];
			point2[0] = pt[2];
			point2[1] = pt[3];
			int index = -1;
			bool bGrip = false;
			// Index 0 means there is no current selection set, so nothing is moved.
			int idx = getCurrentSelectionIndex();
			if (idx == 0)
				return;
			// Selection positions are 1-based, so the loop runs from 1 up to the count inclusive.
			for (int i = 1; i <= getSelectionCount(idx); i++)
			{
				var f = getSelection(idx, i);
				if (f._TypeName.Equals(edsCADView.typePolyline))
				{
					// The grip lookup replaces f with the figure that owns the grip at point1, and
					// index is that grip's zero-based position in its vertex list. The lookup does not
					// depend on the selected figure, so the grip is moved only once.
					if (!bGrip && getGripFromPOINT(point1, out f, out index))
					{	//oggetto con componente grafica collegata
						bGrip = true;
						double dx = 0;
						double dy = 0;
						// A figure with no linked csiObject ends the whole command with return, so
						// later selected figures are skipped and the final redraw is not reached.
						csiObject obj = getCsiObject2(f);
						if (obj == null) return;
						// The displacement is target minus grabbed point, e.g. from (2,3) to (5,7)
						// gives dx=3, dy=4.
						dx = point2[0] - point1[0];
						dy = point2[1] - point1[1];
						// The undo entry stores the restore and do captions, the displacement, the
						// vertex index and the draw mode, so it can replay or reverse the move.
						csiUndoCommand undo = new csiUndoCommand(obj.component, "Ripristina vertice di " + obj.objectName() + "(" + obj.getName() + ")",
								  "Sposta vertice di " + obj.objectName() + "(" + obj.getName() + ")",
								  typeUndoCommand.move_vertex, obj);
						undo.dx = dx;
						undo.dy = dy;
						undo.index = index;
						undo.drawmode = getCsiDrawMode();
						// The object kind is tested by interface name through reflection rather
						// than a type check.
						if (obj.GetType().GetInterface("ICsiPolyline") != null)
						{
							((ICsiPolyline)obj).moveVertex(getCsiDrawMode(),index + 1, dx, dy);
							((VectorDraw.Professional.vdFigures.vdPolyline)f).VertexList[index] = new VectorDraw.Geometry.Vertex(point2[0], point2[1], point2[2]);
							undoList.push(undo);
							f.Invalidate();
						}
						else if (obj.GetType().GetInterface("ICsiLine") != null)
						{ //anche se la linea ha solo 2 vertici è importante ricavare la linea più vicina
							// Even a two-point line picks the endpoint nearest the grabbed point,
							// e.g. endpoints (0,0) and (10,0) picked at (9,1) give d1≈9.06 and
							// d2≈1.41, so endpoint 2 moves; on equal distances endpoint 2 is
							// chosen.
							point3D pt1, pt2;
							pt1 = ((ICsiLine)obj).getPoint(1);
							pt2 = ((ICsiLine)obj).getPoint(2);
							double d1 = calcDist(pt1.x, pt1.y, point1[0], point1[1]);
							double d2 = calcDist(pt2.x, pt2.y, point1[0], point1[1]);
							if (d1 < d2)
								index = 1;
							else
								index = 2;
							((ICsiLine)obj).moveVertex(getCsiDrawMode(),index, dx, dy);
							undoList.push(undo);
							obj.redraw(getCsiDrawMode());
						}

					}
				}
				else if (f._TypeName.Equals("VDLINE"))
				{  //la prima estremità va sempre considerata la più vicina per la procedura seguente
					// Plain line figures are moved through their linked object without the grip
					// lookup, by the same nearest-endpoint rule.
					csiObject obj = getCsiObject2(f);
					if (obj == null) return;
					ICsiLine line = null;
					try
					{
						// The direct cast throws InvalidCastException when the object is not a
						// line, which is turned into a message and stops the command.
						line = (ICsiLine)obj;
					}
					catch (Exception ex)
					{
						csiActionCommand.ShowMessage(component, this, "Comando non valido sull'elemento");
						return;
					}
					double dx = point2[0] - point1[0];
					double dy = point2[1] - point1[1];
					point3D pt1, pt2;
					pt1 = line.getPoint(1);
					pt2 = line.getPoint(2);
					double d1 = calcDist(pt1.x, pt1.y, point1[0], point1[1]);
					double d2 = calcDist(pt2.x, pt2.y, point1[0], point1[1]);
					if (d1 < d2)
						index = 1;
					else
						index = 2;
					line.moveVertex(getCsiDrawMode(),index, dx, dy);
					obj.redraw(getCsiDrawMode());
				}
			}
			// The whole view is redrawn once after every selected figure has been handled.
			redraw();
		}
		/// <summary>
		/// The steps run in order: register the view, load the drawn object, load or create its CAD
		/// settings, take the view options, then regenerate. If the drawn object is not found the
		/// method returns after registration, with no settings loaded and no regen.
		/// </summary>
		public void OnViewLoad()
		{
			component.addRefView(this);
			csiObjDraw = component.getObject(ot_type, "ID", objID.ToString(),false);
			if (csiObjDraw == null) return;
			// CAD settings are kept as one object of type 301 per drawn object type, looked up by
			// its objType field.
			csiCadInfo o = (csiCadInfo)(component.getObject(301, "objType", ot_type.ToString()));
			if (o == null)
			{
				// When no settings exist yet, a default settings object is built for this type,
				// bound to the view by getData and added to the component.
				o = new csiCadInfo(component);
				o.createDataRow();
				o.setDefault();
				o.objType = ot_type;
				getData(o);
				component.addNewObject(o);
			}
			else
			{
				setData(o);
			}
			// The view option object comes from the drawn object, so csiObjDraw must be set before
			// this line.
			csiViewOptionObject = csiObjDraw.getViewOptionObject(this);
			csiObj = component.getObject(ot_type, "ID", objID.ToString());
			regen();
		}
		public void OnViewClose()
		{
			// The settings object is looked up again at close and passed to getData, which stores
			// it and points the static cadView back at this view before the view is unregistered.
			objCadInfo = (csiCadInfo)(component.getObject(301, "objType", ot_type.ToString()));
			if (objCadInfo != null)
			{
				getData(objCadInfo);
			}
			component.delRefView(this);
			bLoaded = false;
		}
		/// <summary>
		/// Erases the layers that are filled automatically, then has the drawn object draw itself
		/// with a new draw mode and repaints. Nothing happens while the control is null.
		/// </summary>
		public void RefreshView()
		{
			if (CsiDraw != null)
			{
				eraseAutomatedlayers();
				FreezeEvents(true);
				csiDrawMode drawmode = getCsiDrawMode();
				csiObjDraw.draw(drawmode);
				FreezeEvents(false);
				redraw();
			}
		}
		/// <summary>
		/// Takes the type and ID of obj as the view's identity, then runs the plain refresh.
		/// </summary>
		public void RefreshView(csiObject obj)
		{
			ot_type = obj.csiType();
			objID = obj.ID;
			RefreshView();
		}
		/// <summary>
		/// Focuses the window and tells the main menu, through the "cad.activate" key, which object
		/// and view are now active.
		/// </summary>
		public void ActivateView()
		{
			form.Focus();
			(csiTaskManager.mainForm as ICsiMenu).updateMenu("cad.activate",csiObjDraw,this);
		}
		public void CloseView()
		{
			form.Close();
		}
		// summary:
		//     Restiruisce l'oggetto EdsView che gestisce e visualizza l'informazione.
		public IEdsView getAssociateView()
		{
			return view;
		}
		// summary:
		//     Restituisce il tipo di vista.
		public int getTypeView()
		{
			return 1;
		}
		/// <summary>
		/// Closes the window; the component argument is not used.
		/// </summary>
		public void deleteCsiRef(csiComponent component)
		{ //chiude finestra
			form.Close();
		}
		public object getComponent()
		{
			return component;
		}

		/// <summary>
		/// Captures the current view center and view size so they can be put back with setView
		/// after a rebuild.
		/// </summary>
		private Tuple<gPoint, double> getActualView()
		{
			return new Tuple<gPoint, double>(CsiDraw.ActiveDocument.ViewCenter, CsiDraw.ActiveDocument.ViewSize);
		}
		private void setView(Tuple<gPoint,double> view)
		{
			CsiDraw.ActiveDocument.ViewCenter = view.Item1;
			CsiDraw.ActiveDocument.ViewSize = view.Item2;
		}
		/// <summary>
		/// Switches the view to the first object of the same series. The current pan and zoom are
		/// saved before regen and regenModel and restored afterwards, then the title and toolbar
		/// are rebuilt. Nothing changes when there is no first object.
		/// </summary>
		public void goFirst()
		{
			//ricerca oggetto precedente dello stesso tipo
			csiObject o = csiObjDraw.getFirst();
			if (o != null)
			{
				bLoaded = false;
				csiObjDraw = o;
				objID = o.ID;
				var view1 = getActualView();
				regen();
				regenModel();
				setView(view1);
				form.Text = getTitle();
				(form as frmCAD).makeToolBarChildreen("");
			}
		}
		/// <summary>
		/// Same switch sequence as goFirst, for the previous object; at the start of the series
		/// nothing changes.
		/// </summary>
		public void goPrevious()
		{
			csiObject o = csiObjDraw.getPrevious();
			if (o != null)
			{
				bLoaded = false;
				csiObjDraw = o;
				objID = o.ID;
				var view1 = getActualView();
				regen();
				regenModel();
				setView(view1);
				form.Text = getTitle();
				(form as frmCAD).makeToolBarChildreen("");
			}
		}
		/// <summary>
		/// Same switch sequence as goFirst, for the next object; at the end of the series nothing
		/// changes.
		/// </summary>
		public void goNext()
		{
			csiObject o = csiObjDraw.getNext();
			if (o != null)
			{
				bLoaded = false;
				csiObjDraw = o;
				objID = o.ID;
				var view1 = getActualView();
				regen();
				regenModel();
				setView(view1);
				form.Text = getTitle();
				(form as frmCAD).makeToolBarChildreen("");
			}
		}
		/// <summary>
		/// Same switch sequence as goFirst, for the last object, except that bLoaded is cleared
		/// even when no object is found.
		/// </summary>
		public void goLast()
		{
			bLoaded = false;
			csiObject o = csiObjDraw.getLast();
			if (o != null)
			{
				csiObjDraw = o;
				objID = o.ID;
				var view1 = getActualView();
				regen();
				regenModel();
				setView(view1);
				form.Text = getTitle();
				(form as frmCAD).makeToolBarChildreen("");
			}
		}
		/// <summary>
		/// Scans the active layout's entities in order and returns the first whose label matches
		/// and whose runtime class name equals typePolyline, or null.
		/// </summary>
		public vdFigure findByLabel(string label, string type)
		{
			foreach (VectorDraw.Professional.vdPrimaries.vdFigure f in CsiDraw.ActiveDocument.ActiveLayOut.Entities)
			{
				if (f.Label.Equals(label) && f.GetType().Name.Equals(typePolyline))
					return f;
			}
			return null;
		}
		private void removeItem(VectorDraw.Professional.vdPrimaries.vdFigure f)
		{
			CsiDraw.ActiveDocument.ActiveLayOut.Entities.RemoveItem(f);
		}
		/// <summary>
		/// Removes every figure linked to the given object, found by its label, e.g. ot_type 12 and
		/// objID 7 select the label "12.7". Grips are hidden before each figure is removed from the
		/// layout.
		/// </summary>
		public void removeLink(int ot_type, int objID)
		{
			vdSelection s = new vdSelection("remove");
			s.SetUnRegisterDocument(CsiDraw.ActiveDocument);
			vdFilterObject f = new vdFilterObject();
			f.Labels.Add(ot_type.ToString() + "." + objID.ToString());
			s.FilterSelect(f);
			foreach (vdFigure fig in s)
			{
				fig.ShowGrips = false;
				CsiDraw.ActiveDocument.ActiveLayOut.Entities.RemoveItem(fig);
			}
		}
		/// <summary>
		/// Opens the VectorDraw point-editing dialog on the vertices of the polyline linked to the
		/// object. An unknown object or a missing figure does nothing, and any exception from the
		/// dialog is swallowed.
		/// </summary>
		public void editPolyline(int ot_type, int objID)
		{
			csiObject o = component.getObject(ot_type, "ID", objID.ToString());
			if (o is null)
				return;

			vdFigure f = findByLabel(ot_type.ToString() + "." + objID.ToString(), typePolyline);
			if (f != null)
			{
				if (f.GetType().Name.Equals(edsCADView.typePolyline))
				{
					VectorDraw.Professional.vdFigures.vdPolyline v = f as VectorDraw.Professional.vdFigures.vdPolyline;
					try
					{
						Vertexes verts = v.VertexList;
						verts = VectorDraw.Professional.Dialogs.frmEditPointsDialog.Show(CsiDraw.ActiveDocument, verts, CsiDraw, f);
					}
					catch (Exception e)
					{

					}
				}
			}
		}
		/// <summary>
		/// Acts only when more than one figure is selected. Labels with exactly two dot-separated
		/// parts are collected and deduplicated, e.g. "12.7", "12.7", "12.9", "abc" give
		/// ["12.7","12.9"]. The list is stored as the component selection "c1", and action 178 is
		/// run with that name.
		/// </summary>
		public void modifyObjects()
		{ //consente di modificare uno o piu elementi tramite csiForm
				int nIndex = getCurrentSelectionIndex();
				if (nIndex == 0)
					return;
				if (getSelectionCount(true) > 1)
				{ //consente la modifica di piu elementi
					List<string> labels = new List<string>();
					List<string> slist = new List<string>();
					for (int i = 1; i <= getSelectionCount(nIndex); i++)
					{
						var label = getSelection(nIndex, i).Label;
						var args = label.Split('.');
						if (args.Length == 2)
						{  //primitiva collagata ad un oggetto
							labels.Add(label);
						}
					}
					//compatta lista di appoggio
					slist.AddRange(labels.Distinct());
					component.addSelection("c1", slist);
					component.ExecuteAction((object)this, 178, 0, 0, "c1");
				}
		}
		/// <summary>
		/// Opens the file in a new, separate document and returns its layout extents as
		/// [lower-left, upper-right]. An empty name or a failed open returns null.
		/// </summary>
		public point3D[] getLimits(string filename)
		{
			if (!filename.Equals(""))
			{
				vdDocument d = new vdDocumentComponent().Document;
				if (d != null)
				{
					if (d.Open(filename))
					{
						Box b = ((vdLayOut)d.ActiveLayOut).GetExtents();
						return new point3D[2] { new point3D(b.Left, b.Bottom), new point3D(b.Right, b.Top) };
					}
					else
						return null;
				}
			}
			return null;
		}
		/// <summary>
		/// Plain Euclidean distance, e.g. (0,0) to (3,4) gives 5.
		/// </summary>
		public static double calcDist(double x1, double y1, double x2, double y2)
		{
			try
			{ 
				double a = Math.Pow(x2 - x1, 2);
				double b = Math.Pow(y2 - y1, 2);
				return Math.Sqrt(a + b);
			}
			catch
			{
				return 0;
			}
		}
		/// <summary>
		/// Returns a square [xmin, ymin, xmax, ymax] whose side is the view size, measured from the
		/// document base point, optionally shifted to the drawn object's base point.
		/// </summary>
		public double[] getBoundingBox(bool bRel)
		{
			double[] limits = new double[4];

			// For example, a base point of (10,20) and a view size of 100 give [10,20,110,120].
			limits[0] = CsiDraw.ActiveDocument.BasePoint.x;
			limits[1] = CsiDraw.ActiveDocument.BasePoint.y;
			limits[2] = limits[0] + CsiDraw.ActiveDocument.ViewSize;
			limits[3] = limits[1] + CsiDraw.ActiveDocument.ViewSize;
			if (bRel)
			{  //rende relativo agli obj disegnato
				point3D pt = getDrawObject().getBasePoint();
				// Both corners are shifted, so with the drawn object's base at (5,5) the example
				// above becomes [5,15,105,115].
				limits[0] -= pt.x;
				limits[1] -= pt.y;
				limits[2] -= pt.x;
				limits[3] -= pt.y;
			}
			return limits;

		}
		public void setLimits(double x1, double y1, double x2, double y2)
		{
			gPoint min = new gPoint(x1, y1);
			gPoint max = new gPoint(x2, y2);
			Box box = new Box(min, max);
			CsiDraw.ActiveDocument.ActiveLayOut.Limits = box;
		}
		/// <summary>
		/// Builds the "type.ID" label key of the drawn object, the same format used by removeLink's
		/// label filter.
		/// </summary>
		public string getCsiObject()
		{
			return ot_type.ToString() + "." + objID.ToString();
		}
		private double[] getLastPoint()
		{
			gPoint g = CsiDraw.ActiveDocument.LastPoint;
			double[] p = new double[2] { g.x, g.y };
			return p;
		}
		public csiObject getDrawObject()
		{  //oggetto disegnato
			return csiObjDraw;
		}
		public string getObjectName(csiObject obj)
		{
			return obj.objectGoodName();
		}
		private vdFigure getLast()
		{
			return CsiDraw.ActiveDocument.ActiveLayOut.Entities.Last;
		}
		private System.Collections.IEnumerable getEntities()
		{
			return CsiDraw.ActiveDocument.ActiveLayOut.Entities;
		}
		public void setFocus()
		{
			CsiDraw.Capture = true;
		}
		public bool is3D()
		{
			return (this.drawmode == (int)drawMode.MODE3D);
		}
		/// <summary>
		/// The mode is converted to a bool, so 0 passes false and any nonzero value passes true.
		/// </summary>
		private void changeOrder(object e, int mode)
		{
			CsiDraw.ActiveDocument.ActiveLayOut.Entities.ChangeOrder(e as vdFigure, Convert.ToBoolean(mode));
		}
		private void setMousePointer(int mode)
		{

		}
		public int getDrawMode()
		{
			return drawmode;
		}
		public object getObjectDraw()
		{
			return csiObjDraw;
		}
		public int getGripSize()
		{
			return 0;
		}
		public void setLTScale(double scale)
		{
			curLTScale = scale;
		}
		/// <summary>
		/// Returns the previous pen style so the caller can restore it later.
		/// </summary>
		public PenStyle setPenStyle(PenStyle ps)
		{
			PenStyle pen = curPenStyle;
            curPenStyle = ps;
			return pen;
		}
		public void setPtMode(int mode)
		{
			CsiDraw.ActiveDocument.PointStyleMode = mode;
		}
		public void setPtSize(double size)
		{
			CsiDraw.ActiveDocument.PointStyleSize = size;
		}
		/// <summary>
		/// VectorDraw finds the grip under the 2D point, Z ignored, and writes its index into
		/// index. The result is true only when a figure owning a grip was found there.
		/// </summary>
		public bool getGripFromPOINT(double[] point1, out vdFigure figure, out int index)
		{
			index = 0;
			gPoint pt = new gPoint(point1[0], point1[1]);
			figure = CsiDraw.ActiveDocument.GetGripFromPoint(pt, ref index);
			return (figure != null);
		}
		/// <summary>
		/// The found style's flags are replaced as a whole with a fixed value; an unknown name
		/// leaves all styles unchanged.
		/// </summary>
		public void setMLineStyle(string name)
		{
			vdMultilineStyle m = CsiDraw.ActiveDocument.MultilineStyles.FindName(name);
			if (m != null)
			{
				m.Flags = (VdMultilineFlags)272;
			}
		}
		/// <summary>
		/// Pushes an erase entry that carries the deleted object, so an undo can restore it.
		/// </summary>
		public void undoOnDelete(csiObject delObj)
		{
			undoList.push(new csiUndoCommand(component, "Ripristina " + delObj.objectName() + "(" + delObj.getName() + ")",
									"Elimina " + delObj.objectName() + "(" + delObj.getName() + ")",
									typeUndoCommand.erase, delObj));

		}
		public bool isEnabledActionCommand(string title)  //action non implementate da addin specializzati es. shape
		{
			return csiObjDraw.isEnabledCommand(title, getCsiDrawMode());
		}
		/// <summary>
		/// Captures the mouse on the control before passing the text to the frame's command line.
		/// </summary>
		public void onCadCommand(string cmd) //comando cambiato al notifyObj per refresh
		{
			setFocus();
			(form as frmCAD).getCsiDraw().CommandLine.ExecuteCommand(cmd);
		}
		/// <summary>
		/// Parameters have the form "cmd;param1;param2;param3", e.g. "178;3;0;c1" gives cmd 178,
		/// param1 3, param2 0, param3 "c1". Missing trailing parts keep 0 or "", and a non-numeric
		/// or empty numeric field makes Convert.ToInt32 throw FormatException.
		/// </summary>
		public void executeCommand(string title, string parameters)
		{ //comando per oggetto principale aperto
			if (csiObjDraw != null)
				csiObjDraw.setCurrent();
			string[] args = parameters.Split(';');
			int cmd = 0;
			int param1 = 0;
			int param2 = 0;
			string param3 = "";
			if (args.Length > 0)
				cmd = Convert.ToInt32(args[0]);
			if (args.Length > 1)
				param1 = Convert.ToInt32(args[1]);
			if (args.Length > 2)
				param2 = Convert.ToInt32(args[2]);
			if (args.Length > 3)
				param3 = args[3];
			// bCmdLoop stays true and the title stays prompted for as long as the action runs.
			bCmdLoop = true;
			prompt(title);
			component.ExecuteAction((object)this, cmd, param1, param2, param3);
			prompt("");
			bCmdLoop = false;
		}
		/// <summary>
		/// Looks up key in the object's command table; an unknown key does nothing and "Ctrl" shows
		/// help instead. A found command goes one of three ways: to obj after a check, to the CAD
		/// or the component by code, or to an external app.
		/// </summary>
		public void executeObjectCommand(csiObject obj, string key, string keys)
		{
			if (obj is null)
				return;
			if (keys.Equals("Ctrl"))
			{ //aiuto per comando del'oggetto indicato
				csiActionCommand.ShowHelpCommand(component, this, obj, key);
				return;
			}
			if (obj.getCommands().TryGetValue(key, out csiActionCommand cmd))
			{
				cmd.view = this;
				// Commands with code 17 also get this view as their target.
				if (cmd.cmd == 17)
				{ //link
					cmd.target = this;
				}
				if (cmd.bSend2obj)
				{  //invia comando a oggetto principale
					// The check is made against the view's main object csiObj, while the
					// action itself runs on obj.
					csiCheck check = csiObj.CheckAction(cmd.cmd);
					// On success the action runs with bCmdLoop set and an optional title prompt; a
					// refresh follows only when the command asks for it.
					if (check.bResult)
					{
						bCmdLoop = true;
						if (!cmd.title.Equals(""))
							prompt(cmd.title);
						if (cmd.bSelectedObject)
							makeSelectionObjects();
						obj.ExecuteAction((object)this, cmd.cmd, cmd.param1, cmd.param2, cmd.param3);
						prompt("");
						bCmdLoop = false;
						if (cmd.bRefreshView)
						{
							RefreshView();
						}
					}
					else if (check.bQuery)
					{
						// In the query case the user confirms first; on Yes the action runs with
						// no prompt or bCmdLoop and the view is always refreshed.
						if (MessageBox.Show(check.status, key, MessageBoxButtons.YesNo) == DialogResult.Yes)
						{
							obj.ExecuteAction((object)this, cmd.cmd, cmd.param1, cmd.param2, cmd.param3);
							RefreshView();
						}
					}
					else
					{
						MessageBox.Show("Impossibile eseguire il comando: " + check.status);
					}
				}
				else
				{
					if (cmd.action_app.Equals(""))
					{
						// Codes below 1000 go through the CAD command switch, and higher codes go
						// to the component as internal actions.
						if (cmd.cmd < 1000)
						{ //comando cad
							// For these two codes bCmdLoop is held and an insertion-point prompt
							// is shown around the command.
							if (cmd.cmd == 47 || cmd.cmd == 8)
							{
								bCmdLoop = true;
								prompt("Seleziona punto di inserimento");
							}
							if (cmd.bSelectedObject)
							{ //crea selezione degli oggetti selezionati
								makeSelectionObjects();
							}
							try
							{
								component.switchCommand(cmd);
							}
							catch
							{
								// A failure is logged and not rethrown, so the clean-up below
								// still runs.
								Log.add("Impossibile eseguire il comando: " + cmd.title);
							}
							if (cmd.cmd == 47 || cmd.cmd == 8)
							{
								bCmdLoop = false;
								prompt("");
							}
						}
						else
						{ //comando interno
							component.ExecuteAction((object)this, cmd.cmd, cmd.param1, cmd.param2, cmd.param3);
						}
					}
					else
					{
						// A command naming an app runs on that app object with its own action code
						// instead of cmd; an unknown app does nothing.
						csiObject app = (component.getApp(cmd.action_app));
						if (app != null)
						{
							app.ExecuteAction((object)this, cmd.action, cmd.param1, cmd.param2, cmd.param3);
						}
					}
				}
			}
		}
		/// <summary>
		/// Turns on or off every layer whose name lacks the component's layer prefix, leaving the
		/// prefixed model layers as they are.
		/// </summary>
		public void activateBackground(bool bSfondo)
		{
			this.bSfondo = bSfondo;
			foreach (vdLayer layer in CsiDraw.ActiveDocument.Layers)
			{
				if (!layer.Name.StartsWith(this.component.getPrefixLayer()))
				{
					layer.On = bSfondo;
				}
			}
		}
		/// <summary>
		/// The cast throws when obj is not a csiCadInfo. The static cadView is set to this view, so
		/// the settings object reaches the most recent view that called this.
		/// </summary>
		public void getData(csiObject obj)
		{ //aggiorna dati di visualizzazione collegati alla CAD
			objCadInfo = (csiCadInfo)obj;
			csiCadInfo.cadView = this;
		}
		public void setData(csiObject obj)
		{
			objCadInfo = (csiCadInfo)obj;
		}
		public void print()
		{
			CsiDraw.ActiveDocument.CommandAction.CmdPrintDialog(null, null);
		}
		/// <summary>
		/// Empty text is not sent to the document, and neither is any text while there is no active
		/// document.
		/// </summary>
		public void prompt(string info)
		{
			if (!info.Equals("") && CsiDraw.ActiveDocument != null)
				CsiDraw.ActiveDocument.Prompt(info);
		}
		public bool isOpenLoops()
		{
			return CsiDraw.ActiveDocument.CommandAction.OpenLoops > 0;
		}
		/// <summary>
		/// 0 selects the cancel that prints its info; any other value selects the silent cancel.
		/// </summary>
		public void cancelLoop(int c)
		{
			if (c == 0)
			{  //comando che la stampa le info
				CsiDraw.ActiveDocument.CommandAction.Cancel();
			}
			else
			{  //comando che non stampa le info (richiamati dallo script)
				CsiDraw.ActiveDocument.CommandAction.Cancel1();
			}
		}
		/// <summary>
		/// Maps an action name to the VectorDraw command, with every argument "USER" so the user
		/// supplies it interactively. Unknown names return false.
		/// </summary>
		bool commandAction(string action)
		{
			if (action.Equals("SELECT"))
			{
				return CsiDraw.ActiveDocument.CommandAction.CmdSelect("USER");
			}
			else if (action.Equals("LINE"))
			{
				return CsiDraw.ActiveDocument.CommandAction.CmdLine("USER");
			}
			else if (action.Equals("CIRCLE"))
			{
				return CsiDraw.ActiveDocument.CommandAction.CmdCircle("USER", "USER");
			}
			else if (action.Equals("RECT"))
			{

				return CsiDraw.ActiveDocument.CommandAction.CmdRect("USER", "USER");
			}
			else if (action.Equals("ROTATE"))
			{

				return CsiDraw.ActiveDocument.CommandAction.CmdRotate("USER", "USER", "USER");
			}
			else if (action.Equals("POLYLINE"))
			{

				return CsiDraw.ActiveDocument.CommandAction.CmdPolyLine("USER");
			}
			else if (action.Equals("COPY"))
			{

				return CsiDraw.ActiveDocument.CommandAction.CmdCopy("USER", "USER", "USER");
			}
			else if (action.Equals("TEXT"))
			{

				return CsiDraw.ActiveDocument.CommandAction.CmdText("USER", "USER", "USER");
			}
			else if (action.Equals("INSERT"))
			{

				return CsiDraw.ActiveDocument.CommandAction.CmdInsert("USER", "USER", "USER", "USER", "USER");
			}
			return false;
		}
		/// <summary>
		/// Only "RECT" is handled here, with the first corner supplied; other names return false.
		/// </summary>
		bool commandAction(string action, double[] point)
		{
			if (action.Equals("RECT"))
			{

				return CsiDraw.ActiveDocument.CommandAction.CmdRect(point, "USER");
			}
			return false;
		}
		private void FreezeEvents(bool active)
		{

		}
		// summary:
		//     Scrive il tooltip ad ogni oggetto disegnato.
		public void setTooltip(string s)
		{
			tooltip = s;
		}
		public int getObjType()
		{
			return ot_type;
		}
		public void setLinkModel(int model)
		{
			link_model = model;
		}
		/// <summary>
		/// With type 12 and index 7, model 0 gives "12.7" and model 3 gives "3.12.7". A type of 0
		/// or less gives "".
		/// </summary>
		public string getLink()
		{
			if (link_model == 0 && link_ot_type > 0)
			{
				return link_ot_type.ToString() + "." + link_index.ToString();
			}
			else if (link_model != 0 && link_ot_type > 0)
			{
				return link_model.ToString() + "." + link_ot_type.ToString() + "." + link_index.ToString();
			}
			else
				return "";
		}
		public bool isShowChildreen()
		{
			return bShowChildreen;
		}
		public void setShowChildreen(bool bShow)
		{
			bShowChildreen = bShow;
		}
		/// <summary>
		/// Expects "type;ID"; any other number of parts leaves the identity unchanged.
		/// </summary>
		public void setCsiObject(string parameters)
		{
			string[] args = parameters.Split(';');
			if (args.Length == 2)
			{
				// Convert.ToInt16 throws for values outside -32768..32767 or for non-numeric text;
				// the object ID is read as a whole int.
				ot_type = Convert.ToInt16(args[0]);
				objID = Convert.ToInt32(args[1]);
			}
		}
		public void setObjectSel(csiObject obj)
		{
			csiObjSel = obj;
		}
		/// <summary>
		/// Inserts or overwrites the mode for the type; getViewMode returns -1 for a type never
		/// set.
		/// </summary>
		public void setViewMode(int ot_type, int mode)
		{
			if (viewmodes.TryGetValue(ot_type, out int m))
				viewmodes[ot_type] = mode;
			else
            {
				viewmodes.Add(ot_type, mode);
            }
		}
		public int getViewMode(int ot_type)
		{
			if (viewmodes.TryGetValue(ot_type, out int m))
				return m;
			else
			{
				return -1;
			}
		}
		public bool getShowBackgroundObjects()
		{
			return false;
		}
		public void setCurrentPoint(point3D pt)
		{ //imposta punto di riferimento per l'inserimento di un oggetto
			currentPoint = pt;
		}
		public point3D getSelectPoint()
		{
			return selectPoint;
		}
		/// <summary>
		/// A new snapshot is built on each call from the current fields. The reference flag is
		/// copied only once CAD settings are loaded, and tags and export layer always start empty.
		/// </summary>
		public csiDrawMode getCsiDrawMode()
		{
			csiDrawMode drawMode = new csiDrawMode(this, this.drawmode, bShowChildreen, bShowContainer,
						   viewmode, viewmodeName,csiViewOptionObject,qualitymode);
			drawMode.curLayOut = curLayOut;

			if (objCadInfo != null)
			{
				drawMode.bReference = objCadInfo.Riferimenti;
			}
			drawMode.associateView = view;
			
			drawMode.tags = "";
			drawMode.EsportaLayer = "";
			return drawMode;
		}
		public void setLink(int ot_type, int index)
		{
			this.link_ot_type = ot_type;
			this.link_index = index;
		}
		/// <summary>
		/// An empty string clears the link. A two-part "12.7" sets type 12 and index 7, and any
		/// other shape, including a three-part model link, leaves the fields as they were.
		/// </summary>
		public void setLink(string link)
		{
			if (link.Equals(""))
			{
				link_ot_type = 0;
				link_index = 0;
			}
			else
			{
				string[] args = link.Split('.');
				if (args.Length == 2)
				{
					link_ot_type = Convert.ToInt32(args[0]);
					link_index = Convert.ToInt32(args[1]);
				}
			}
		}
		public double getPenWidth()
		{
			return PenWidth;
		}
		public void setPenWidth(double width)
		{
			PenWidth = width;
		}
		public void setRotation(double alpha)
		{
			Rotation = alpha;
		}
		public double getRotation()
		{
			return Rotation;
		}
		/// <summary>
		/// Mode 0 opens the edit form for this type's CAD settings object, when it exists. Mode 1
		/// shows a property grid on the VectorDraw document, and other values do nothing.
		/// </summary>
		public void changeCADOptions(int mode)
		{
			//legge i dati attuali di visualizzazione associate alla CAD selezionata
			if (mode == 0)
			{  //preleva le opzioni dell'infocad
				objCadInfo = (csiCadInfo)(component.getObject(301, "objType", ot_type.ToString()));
				if (!Equals(objCadInfo, null))
				{
					getData(objCadInfo);
					new csiActionCommand(component, this).EditObject(301, objCadInfo.ID, "", false); //cade infos
				}
			}
			else if (mode == 1)
			{  //opzioni dell'oggetto csiDraw
				frmEntityProperties f = new frmEntityProperties();
				f.SelectedObject = CsiDraw.ActiveDocument;
				f.ShowDialog();
			}
		}
		/// <summary>
		/// Copies the editor name, the object identity and the window's position and size into obj.
		/// </summary>
		public void getData(csiOpenViewInfo obj)
		{
			obj.editor = "CadView";
			obj.objType = this.ot_type;
			obj.objID = this.objID;
			obj.X = this.form.Location.X;
			obj.Y = this.form.Location.Y;
			obj.Width = this.form.Size.Width;
			obj.Height = this.form.Size.Height;
		}
		/// <summary>
		/// Returns one entry per access rule marked as child whose type resolves to an object,
		/// formatted "name;type;listName;icon;newCommand".
		/// </summary>
		public List<string> getObjectChildreen(csiObject obj)
		{
			List<string> list = new List<string>();
			List<csiObjectAccess> al = component.getAccessObject(obj.csiType());
			if (!Equals(al, null))
			{
				for (int i = 1; i <= al.Count; i++)
				{
					csiObjectAccess access = al[i - 1];
					if (access.bAsChild)
					{
						csiObject o = component.getObject(access.ot_type);
						if (!Equals(o, null))
						{  //oggetto garntito
							list.Add(o.objectName() + ";" + o.csiType().ToString() + ";" + o.objectListName() + ";" + o.getIcon(1) + ";" + o.getNewCommand());
						}
					}
				}
			}
			return list;
		}
		//aggiorna titolo finestra
		public string getTitle()
		{
			// With the color filter off the title is rebuilt and cached, e.g. file part "prog",
			// object "Wall" in 3D named "W1" gives "prog.Wall3D <W1>". With the filter on, a
			// suffix is appended to the last cached title.
			if (!filterColorParameters.active)
			{
				if (csiObjDraw is null)
				{
					if (component.getModelExt() == ".cad")
					{
						return "CAD [" + FileName + "]";

					}
					else
						return title;
				}
				string drawmode = "";
				if (this.drawmode == (int)drawMode.MODE3D)
					drawmode = "3D";
				if (!csiObjDraw.getName().Equals(""))
				{
					title = component.getActiveFileName(2) + "." + csiObjDraw.objectGoodName() + drawmode + " <" + csiObjDraw.getName() + ">";
				}
				else
					title = component.getActiveFileName(2) + "." + csiObjDraw.objectGoodName() + drawmode;
				return title;
			}
			else
			{ //filter color parameters
				return title + " -->FC(" + this.filterColorParameters.csiObj.objectGoodName() + "." + this.filterColorParameters.parameter + ")";
			}
			
		}
		/// <summary>
		/// Two parts are read as type and ID in this component. Three parts are read as model
		/// number (object type 149), type and ID, looked up in that model's component. Any other
		/// count returns null, and non-numeric parts make Convert.ToInt16 throw.
		/// </summary>
		public csiObject getModelObject(string[] link_params)
		{
			csiObject obj = null;
			if (link_params.Length == 2)
			{ //oggetto
				obj = component.getObject(Convert.ToInt16(link_params[0]), "ID", link_params[1], false);
			}
			else if (link_params.Length == 3)
			{ //model.oggetto
				csiModel model = (csiModel)(component.getObject(149, Convert.ToInt16(link_params[0])));
				if (!Equals(model, null))
				{
					csiComponent component = model.getComponent();
					if (!Equals(component, null))
					{
						obj = component.getObject(Convert.ToInt16(link_params[1]), "ID", link_params[2], true);
					}
				}
			}
			return obj;
		}
		//azioni legate al solo oggetto CAD
		public csiObject getSelObject()
		{
			// Resolves the selected figure's label to its model object, and returns null for no
			// figure or an empty label.
			if (Equals(objSel, null))
				return null;
			if (objSel.Label.Equals(""))
				return null;
			string[] args = objSel.Label.Split('.');
			// The parsed object is also kept in csiObjSel.
			csiObjSel = getModelObject(args);
			return csiObjSel;
		}
		public csiObjectLink getLastObject()
		{
			if (lastObject != null)
			{
				return new csiObjectLink(lastObject.csiType(), lastObject.ID);
			}
			else
				return null;
		}
		public bool getInput(string format, string prompt, ref string input)
		{
			return false;
		}
		/// <summary>
		/// Acts only when at most one figure is selected; the figure is moved to the front of the
		/// draw order and repainted.
		/// </summary>
		public void bringToFront()
		{
			if (getSelectionCount(getCurrentSelectionIndex()) > 1)
			{
				return;
			}
			if (Equals(objSel, null)) return;
			changeOrder(objSel, (int)changeOrderType.BRING_TO_FRONT);
			objSel.Invalidate();
			redraw();
		}
		/// <summary>
		/// Counterpart of bringToFront, using selection set 1 for its count check.
		/// </summary>
		public void sendToBack()
		{
			if (getSelectionCount(1) > 1)
			{
				return;
			}
			if (Equals(objSel, null)) return;
			changeOrder(objSel, (int)changeOrderType.SEND_TO_BACK);
			objSel.Invalidate();
			redraw();
		}
		public void updateSection(csiObject csiObj)
		{
			if (Equals(csiObj, null) || Equals(objSel, null))
				return;
		}
		/// <summary>
		/// Returns the shared csiType of the selected figures' objects, or 0 when the types differ
		/// or nothing is selected, e.g. 12,12 gives 12 and 12,15 gives 0. Figures without an object
		/// are skipped, but the first figure alone sets the reference type.
		/// </summary>
		public int checkSelectionOmogenea()
		{
			//controlla se selezione is omogenea per tipo di oggetto sel
			int csitype = 0;
			bool bOMO = true;
			csiObject obj = null;
			int idx = getCurrentSelectionIndex();
			if (idx == 0)
				return 0;
			for (int i = 1; i <= getSelectionCount(idx); i++)
			{
				var f = getSelection(idx, i);
				obj = getCsiObject2(f);
				if (!Equals(obj, null))
				{
					if (i == 1)
						csitype = obj.csiType();
					else if (obj.csiType() != csitype)
					{
						bOMO = false;
					}
				}
			}
			if (bOMO)
				return csitype;
			else
				return 0;
		}

		/// <summary>
		/// An empty filter selects every entity of the document, and the highlight is cleared on
		/// each of them.
		/// </summary>
		public void clearHighLight()
		{
			vdSelection s = new vdSelection("all");
			s.SetUnRegisterDocument(CsiDraw.ActiveDocument);
			vdFilterObject fObj = new vdFilterObject();
			s.FilterSelect(fObj);
			foreach (object item in s)
			{
				var f = item as vdFigure;
				f.HighLight = false;
			}
		}
	}
}
