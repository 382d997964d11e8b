using System.Drawing;
using System.Windows.Forms;

namespace Telvinia.Component
{
/// <summary>
/// Abstract base form that sets its title and icon, and can optionally add one control. Both
/// constructors enable KeyPreview, so the form receives key events before the focused child
/// control.
/// </summary>
public abstract class telviniaFrm : Form
{

    public telviniaFrm(string t, Icon i, Control c)
    {
        Controls.Add(c);
        Text = t;
        Icon = i;
        KeyPreview = true;
    }
        public telviniaFrm(string t, Icon i)
    {
        Text = t;
        Icon = i;
        KeyPreview = true;
            }

    }
}
