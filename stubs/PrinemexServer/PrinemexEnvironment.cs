// Stand-in for the Prinemex client environment library (namespace Prinemex), which tells where the Prinemex
// installation's common folders are. Here the application folder is the folder of this assembly's host.
using System;

namespace Prinemex
{
    public enum CommonDirectory
    {
        Application
    }

    public static class PrinemexEnvironment
    {
        public static string GetCommonPath(CommonDirectory directory)
        {
            return AppDomain.CurrentDomain.BaseDirectory;
        }
    }
}
