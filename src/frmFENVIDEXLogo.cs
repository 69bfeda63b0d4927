using System.Windows.Forms;

namespace ZalleDor
{
    //Placeholder for the logo art: closes on a click
    public class frmFENVIDEXLogo : Form
    {
        public frmFENVIDEXLogo()
        {
            Text = Constants.FullTitle;
            StartPosition = FormStartPosition.CenterScreen;
            Click += (s, e) => Close();
        }
    }
}
