using System.Windows.Forms;

namespace VehicleVideoPlayer
{
    public class Configuration : Form
    {
    }
}
