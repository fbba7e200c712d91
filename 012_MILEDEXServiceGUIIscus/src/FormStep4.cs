using System.Windows.Forms;

namespace MILEDEX.ServiceGUI_Iscus
{
    /// <summary>
    /// Summary description for FormStep4.
    /// </summary>
    public partial class FormStep4 : System.Windows.Forms.Form
    {   
    }
}
