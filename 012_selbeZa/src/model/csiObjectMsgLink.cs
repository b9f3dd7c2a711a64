// A message of the model (comment, warning, error, check) with the link of the object or file it refers to.
namespace selbeZa
{
    public class csiObjectMsgLink
    {
        public enum Tipo { message, comment, warning, error, checkmodel }

        public string message;
        public string link = "";
        public Tipo tipo = Tipo.message;
        public csiComponent component;

        public csiObjectMsgLink(string message)
        {
            this.message = message;
        }

        public csiObjectMsgLink(string message, string link)
        {
            this.message = message;
            this.link = link ?? "";
        }

        public csiObjectMsgLink(string message, int ot_type, int objID)
            : this(message, ot_type.ToString() + "." + objID.ToString()) { }

        public csiObjectMsgLink(csiComponent component, string message, string link)
            : this(message, link)
        {
            this.component = component;
        }

        public override string ToString()
        {
            return message;
        }
    }
}
