/*
 * A user control whose content is defined entirely in its markup, which the constructor loads.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace Dordaren.Npr.Phone
{
    public partial class DordarenProgressBar : UserControl
    {
        public DordarenProgressBar()
        {
            InitializeComponent();
        }
    }
}
