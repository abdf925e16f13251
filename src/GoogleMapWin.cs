using System.Windows.Forms;

namespace VehicleVideoPlayer
{
    public class GoogleMapWin : Form
    {
        public void ClearData() { }
        public void DisplayData(DashboardObject data) { }
    }
}
