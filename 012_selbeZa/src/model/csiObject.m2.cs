// What a new-model wizard edits on the object it opens on, where its data files are imported from, and its hook
// after a paste from the clipboard.
namespace selbeZa
{
    public partial class csiObject
    {
        /// <summary>The data the object's wizard edits (null: the object has no wizard).</summary>
        public virtual object getWizardData() { return null; }

        /// <summary>Applies the data its wizard edited.</summary>
        public virtual void setWizardData(object data) { }

        /// <summary>The folder the import dialog opens in ("": the dialog's own).</summary>
        public virtual string getDefaultImportDataFolder(int mode) { return ""; }

        /// <summary>Called on a new object after the values of the object copied were pasted in.</summary>
        public virtual void onPasteClipboard() { }
    }
}
