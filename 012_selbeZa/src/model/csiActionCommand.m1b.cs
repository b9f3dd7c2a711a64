// csiActionCommand: opening the editor of a type's default object.
namespace selbeZa
{
    public partial class csiActionCommand
    {
        /// <summary>Sends cmd_SET_DEFAULT_OBJECT for the type: the command manager opens its default values.</summary>
        public void EditDefaultObject(int ot_type)
        {
            cmd = cmd_SET_DEFAULT_OBJECT;
            this.ot_type = ot_type;
            send();
        }
    }
}
