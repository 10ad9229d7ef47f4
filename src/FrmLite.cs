using System.Windows.Forms;

namespace PTD {
    /// <summary>
    /// The main window that Program.Main runs.
    /// </summary>
    public class FrmLite : Form {
        public FrmLite() {
            this.Text = "PTD";
        }
    }
}
