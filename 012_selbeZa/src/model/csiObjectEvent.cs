// A change an object listens for (getListener) and is told about (onEvent): what happened, to which type, which variable, old and new value.
namespace selbeZa
{
    public class csiObjectEvent
    {
        public event_type type;
        public int ot_type;
        public int ot_type_event;
        public string name;
        public int IDChange;
        public string oldValue = "";
        public string newValue = "";

        public csiObjectEvent(event_type type, int ot_type, int ot_type_event, string name)
        {
            this.type = type;
            this.ot_type = ot_type;
            this.ot_type_event = ot_type_event;
            this.name = name;
        }
    }
}
