/*
 * Modal settings dialog; callers read its public text boxes after OK closes it.
 */
using System.Windows.Forms;

namespace ppw
{
    public partial class frmSettings : Form
    {
        public frmSettings()
        {
            InitializeComponent();
        }
    }
}
