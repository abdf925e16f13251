using System.Windows.Forms;

namespace VehicleVideoPlayer
{
    public class FormatDisk : Form
    {
    }
}
