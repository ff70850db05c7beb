// Stand-in for the maker's build-config reader (not available here): the parameters of an ordinary
// release build, fixed at build time; no setting, file or start switches them.
namespace Components
{
    public static class AMConfigsParser
    {
        public static class AMBuildParamsInside
        {
            public static readonly bool unlock = false;
            public static readonly string build_type = "release";
        }
    }
}
