// A column's rotation for its drawing, an element found by its link name among some types, the current object of a type,
// and the typologies the elements of one kind use.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace selbeZa
{
    public partial class csiComponent
    {
        /// <summary>The rotation angle stored in degrees (rotZ) as the shapes turn it, in radians.</summary>
        public double getAlfaTXT(double rotZ)
        {
            return rotZ * Math.PI / 180.0;
        }

        /// <summary>The first object of those types whose link name ("Object.Name") is linkName; null when none is.</summary>
        public csiObject getElementoByLinkName(int[] types, string linkName)
        {
            foreach (int t in types)
            {
                csiObject o = getElementByLinkName(t, linkName);
                if (o != null) return o;
            }
            return null;
        }
    
        /// <summary>The current object of the type (setCurrentObject); null when none is set.</summary>
        public csiObject getCurrentObject2(int ot_type)
        {
            int id = getCurrentObject(ot_type);
            return id > 0 ? getObject(ot_type, id) : null;
        }

        /// <summary>Marks "Utilizzata" each typology (type 208) that an object of the kind named elemento ("Muro") names as its Tipologia.</summary>
        public void UpdateUtilizzoTipologie(string elemento)
        {
            HashSet<string> used = tipologieUsate(registered.Where(r => r.Value.objectName() == elemento).Select(r => getDataTable(r.Key)));
            foreach (csiObject o in getObjects((int)csiDefine.OBJECT_TYPE.OT_TIPOLOGIA))
                if (used.Contains(o.getVarS("Nome"))) o.setVar("Utilizzata", true);
        }
    }
}
