// Stand-in for Umeng's analytics SDK for Unity (Umeng.Analytics), as src calls it: the session's
// pause, resume and end. Nothing is counted or sent; each call is one line of the trace ("umeng").
using StandIn;

namespace Umeng
{
    public class Analytics
    {
        public static void onPause()
        {
            Engine.Trace("umeng", "onPause");
        }

        public static void onResume()
        {
            Engine.Trace("umeng", "onResume");
        }

        public static void onKillProcess()
        {
            Engine.Trace("umeng", "onKillProcess");
        }
    }
}
