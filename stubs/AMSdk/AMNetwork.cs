// Stand-in for the maker's network helper (not available here): asks the machine whether a network is up.
using System.Net.NetworkInformation;

namespace AMUtils
{
    public static class AMNetwork
    {
        public static bool IsConnected() { return NetworkInterface.GetIsNetworkAvailable(); }
    }
}
