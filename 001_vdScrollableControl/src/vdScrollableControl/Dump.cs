/*
 * Exposes a static StartUp property whose getter always returns true and whose setter ignores any
 * assigned value.
 */
using VectorDraw.Professional;
using VectorDraw.Professional.ActionUtilities;

namespace vdScrollableControl
{
	using VectorDraw.Professional.vdObjects;

	public static class Dump
	{
		public static bool StartUp
		{
			get { return true; }
			set { }
		}
	}

}
