/*
 * Plain holders for a latitude and longitude pair, plus a variant that copies another pair's
 * values and adds a flag.
 */
namespace NorleRio
{
    public class LatLong
    {
        public double lat;
        public double lon;

        public LatLong(double la, double lo)
        {
            lat = la;
            lon = lo;
        }

        public LatLong()
        {

        }
    }

    public class LatLongFlag : LatLong
    {
        public bool flag;
        public LatLongFlag(LatLong l, bool f)
        {
            lat = l.lat;
            lon = l.lon;
            flag = f;
        }
    }
}
