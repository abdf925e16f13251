using System;
using System.Windows.Forms;

namespace VehicleVideoPlayer
{
    public class DashboardPart : UserControl
    {
        public void StartProcess() { }
        public void StopProcess() { }
        public void PauseProcess() { }
        public void DisplayData(DashboardObject data) { }
    }

    public class DashboardControl : UserControl
    {
        public DashboardPart Gauges = new DashboardPart();
        public DashboardPart Chart = new DashboardPart();
    }
}
