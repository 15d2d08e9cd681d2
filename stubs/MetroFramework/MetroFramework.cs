// Stand-in for the MetroFramework UI library, which no registry serves: only the members that the
// program's forms use, each doing its work on the Windows Forms class beneath it.
using System.Drawing;
using System.Windows.Forms;

namespace MetroFramework
{
    public enum MetroLabelWeight
    {
        Regular,
        Bold
    }
}

namespace MetroFramework.Forms
{
    public class MetroForm : Form
    {
        /// <summary>
        /// False gives the window a fixed border and no maximize box, so it cannot be resized.
        /// </summary>
        public bool Resizable
        {
            get { return FormBorderStyle == FormBorderStyle.Sizable; }
            set
            {
                FormBorderStyle = value ? FormBorderStyle.Sizable : FormBorderStyle.FixedSingle;
                MaximizeBox = value;
            }
        }
    }
}

namespace MetroFramework.Controls
{
    public class MetroLabel : Label
    {
        public MetroLabelWeight FontWeight
        {
            get { return Font.Bold ? MetroLabelWeight.Bold : MetroLabelWeight.Regular; }
            set { Font = new Font(Font, value == MetroLabelWeight.Bold ? FontStyle.Bold : FontStyle.Regular); }
        }
    }

    public class MetroTextBox : TextBox
    {
    }

    public class MetroButton : Button
    {
    }
}
