/*
 * Registers the river hydraulic model's object types with the component and builds them by numeric
 * type code. registerObjects adds one instance of each type and hands this component to every
 * non-null sub-component so it can register its own types. It then creates the data set. getObject
 * maps codes 1201–1206 to their classes and adds a data row to every object it returns. onLoad
 * checks the project and options objects before clearing the modified flag.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing.Design;
using selbeZa;

namespace selbeZa
{
  public class csiHECRAS : csiComponent
  {
    private csiTerritorio territorio = null;
    private csiHECRASProject project = null;

    public csiHECRAS(string path) : base(path,  ""){}

    public override void registerObjects()
    {
      base.registerObjects();

      registerObject(new csiHECRASProject(this));
      registerObject(new csiHECRASRiver(this));
      registerObject(new csiHECRASReach(this));
      registerObject(new csiHecRasStation(this));
      registerObject(new csiHecRasJunction(this));
      registerObject(new csiHECRASOptions(this));

      // Any leftover wizard data is discarded during registration.
      if (!object.Equals(wizardData, null))
        wizardData = null;

      foreach (ISubComponent subc in subComponents)
      {
        if (!object.Equals(subc, null))
        {
          subc.setComponent(this);
          subc.registerObjects();
        }
      }
      // Called after the component's own and the sub-components' registrations, so the data set
      // covers every registered type.
      createDataSet();
      
      // Registration starts with an empty warning list.
      warnings = new List<csiObjectMsgLink>();

    }

    public override int getRootImage(){ return 177;}

    public override csiObject getObject(int ot_type, int index, bool bInit)
    {
      csiObject obj = null;

      switch (ot_type)
      {
        case 1203:
          obj = new csiHECRASProject(this, index); break;
        case 1204:
          obj = new csiHECRASRiver(this, index); break;
        case 1205:
          obj = new csiHECRASReach(this, index); break;
        case 1206:
          obj = new csiHecRasStation(this, index); break;
        case 1201:
          obj = new csiHecRasJunction(this, index); break;
        case 1202:
          obj = new csiHECRASOptions(this, index); break;
        default:
          obj = base.getObject(ot_type, index, bInit); break;
      }

      // Also applies to objects returned by the base class, so every object handed out has a data
      // row.
      if (!object.Equals(obj, null)) obj.createDataRow();

      return obj;
    }

    public override string getVersion() { return "1.0.1";}
    public override string getInfo() { return "HECRAS";}
    
    public override int getCodeApp(){ return (int)csiApps.APP_HECRAS; }
    public override string getDriverName(){ return "HECRAS"; }

    public override void ExecuteAction(object sender, int action, int param1, int param2, string param3)
    {
      csiActionCommand acmd = new csiActionCommand(this, sender);

      base.ExecuteAction(sender, action, param1, param2, param3);
    }
   
    public override void onLoad(bool bNew)
    {
      base.onLoad(bNew);

      // Runs the single-object check for the project (1203) and options (1202) types before
      // setModified(false), so whatever those checks change does not leave the loaded model
      // flagged as modified.
      checkSingleObj(1203);
      checkSingleObj(1202);

      setModified(false);
    }

    public override csiObject getMainObject()
    {
      // The project object is always fetched at index 1; getProject returns the same object cast
      // to its class.
      return getObject(1203, 1);
    }
    public csiHECRASProject getProject()
    {
      return (csiHECRASProject)getObject(1203, 1);
    }
  }
}
