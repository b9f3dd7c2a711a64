// The editor of a pattern of multipliers "[m1;m2;...]", edited as text.
namespace selbeZa
{
    public class edsPatternEditor : edsTextEditor { }
}
