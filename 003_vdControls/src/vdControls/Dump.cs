/*
 * The StartUp property always returns true, and any value assigned to it is discarded.
 */
using System.Windows.Forms;

namespace vdControls
{
	public static class Dump
	{
        public static bool StartUp
        {
			get
			{
                return true;
			}
            set
            {
                
            }
		}
	}
}
