/*
 * A fixed dialog that shows a file name and a percentage bar, both set by callers as bytes arrive.
 */
using System.Windows.Forms;

namespace ppw
{
    public partial class frmProgress : Form
    {
        public frmProgress()
        {
            InitializeComponent();
        }

        public void SetTargetFileName(string fileName)
        {
            lblFile.Text = fileName;
        }

        public void SetProgress(long received, long total)
        {
            // A total of 0 or less leaves the bar unchanged; otherwise, for example, 512 of 2048
            // bytes gives 51200 / 2048 = 25.
            if (total > 0)
                progressBar1.Value = (int)(received * 100 / total);
        }
    }
}
