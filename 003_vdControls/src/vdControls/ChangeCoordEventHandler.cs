/*
 * Callback type taking a short code, x, y and z coordinates, and a string passed by reference that
 * the handler may replace.
 */
namespace vdControls
{
   public delegate void ChangeCoordEventHandler(short stype, double x, double y,double z,ref string NewString);
}
