// Stand-in for the terminal's licence server, which can't be had here: it grants no module.
namespace Licensing
{
    public static class LicenseServer
    {
        public static bool IsModuleGranted(int moduleId)
        {
            return false;
        }
    }
}
