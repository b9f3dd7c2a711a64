// The background drawings of the objects' CAD views.
namespace selbeZa
{
    public static class csiDocReference
    {
        /// <summary>Drops the shared background drawing of the object named linkName ("Object.Name") in the view context (draw mode).</summary>
        public static void deleteSfondo(csiComponent component, string linkName, string context)
        {
            csiObject obj = csiObjectLink.getCsiObjectByName(component, linkName);
            if (obj != null) obj.setVar("SharedCad" + context, "");
        }
    }
}
