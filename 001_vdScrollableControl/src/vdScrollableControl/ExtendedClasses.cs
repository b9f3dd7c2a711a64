using System.Windows.Forms;



namespace vdScrollableControl
{
}
