// Stand-in for UnityEngine.Input.location: LocationService, LocationInfo and LocationServiceStatus (Unity is
// not on this machine, README, "Stand-ins"). There is no GPS device here: the service is not enabled by the
// user, starting it fails, and the last reading stays empty.
namespace UnityEngine
{
    public enum LocationServiceStatus { Stopped = 0, Initializing = 1, Running = 2, Failed = 3 }

    public partial struct LocationInfo { }

    public partial class LocationService
    {
        public bool isEnabledByUser => false;
        public LocationServiceStatus status { get; private set; } = LocationServiceStatus.Stopped;
        public LocationInfo lastData { get; private set; }

        public void Start(float desiredAccuracyInMeters = 10f, float updateDistanceInMeters = 10f)
        {
            status = LocationServiceStatus.Failed;
        }

        public void Stop() { status = LocationServiceStatus.Stopped; }
    }

    public static partial class Input
    {
        public static LocationService location { get; } = new LocationService();
    }
}
