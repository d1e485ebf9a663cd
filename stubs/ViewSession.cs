// Stand-in for the view library that shows the plug-in's windows on the terminal, which can't run
// here; nothing in the plug-in opens a view, so there is no session to start or end.
namespace Awesome.Iiko.ViewSession
{
    public static class ViewSession
    {
        public static void Initialize()
        {
        }

        public static void Shutdown()
        {
        }
    }
}
