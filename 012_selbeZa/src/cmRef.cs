// The command codes the channel network's commands are given by: the command kinds (cmRef) and the CAD action of a profile pick (cmCAD).
namespace selbeZa
{
    /// <summary>Command kinds: open the calculation object (6), pick a profile in the CAD (17), run the component's model check (2001).</summary>
    public enum cmRef
    {
        cmObj = 6,
        cmLink = 17,
        cmChecks = 2001
    }

    /// <summary>CAD actions: link elements picked in the view into one string.</summary>
    public enum cmCAD
    {
        acLink = 11
    }
}
