namespace VehicleVideoPlayer
{
    /// <summary>
    /// One GPS record of a clip with the G-sensor values for the same moment. Public fields,
    /// because MainBoard.ParseGPSData fills them through out arguments.
    /// </summary>
    public class DashboardObject
    {
        public string Id;
        public int Index;
        public double Latitude;
        public double Longitude;
        public float Speed;
        public float Angle;
        public float GSensorX;
        public float GSensorY;
        public float GSensorZ;
    }
}
