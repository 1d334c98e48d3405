// Stand-in for the Android channel SDK's bridge, which can't run here: only what the game calls.
using UnityEngine;

namespace com.brirevio.sdk
{
    public class BrirevioSDK
    {
        static readonly BrirevioSDK instance = new BrirevioSDK();

        /// <summary>Whether the channel takes over the exit; no channel runs here, so false unless set.</summary>
        public bool useSDKExit;

        public static BrirevioSDK GetInstance()
        {
            return instance;
        }

        public bool ShouldUseSDKExit()
        {
            return useSDKExit;
        }

        public void Exit()
        {
            Application.Quit();
        }
    }
}
