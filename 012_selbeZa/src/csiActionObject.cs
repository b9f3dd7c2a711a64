/*
 * Stores an object type name, an action code and three parameters, then runs that action on the
 * named object of a component. A null component or an unknown name does nothing.
 */
namespace selbeZa
{
    public class csiActionObject
    {
        public string typename = "";
        public int action = 0;
        public int param1 = 0;
        public int param2 = 0;
        public string param3 = "";
        public csiActionObject()
        {
        }
        public void run(csiComponent component)
        {
            if (component != null)
            {
                csiObject obj = component.getCsiObjectByName(typename);
                if (obj != null)
                    obj.ExecuteAction(component, action, param1, param2, param3);
            }
        }
    }
}
