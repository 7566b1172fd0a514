/*
 * Receives rewarded-video callbacks and logs each one with a fixed prefix through
 * MonoBehaviour.print. Only a finished video has an effect: it tells the M3 start view handler
 * that the video was watched.
 */
using Assets.Scripts.View.Attribute;
using Assets.MeldeFen.Common.Utils;
using UnityEngine;


namespace View.RewardedVideo
{
    public class MyRewardedVideoListener : SimpleSingleton<MyRewardedVideoListener>
    {
        public void onRewardedVideoLoaded()
        {
            Print("onRewardedVideoLoaded");
        }

        public void onRewardedVideoFailedToLoad()
        {
            Print("onRewardedVideoFailedToLoad");
        }

        public void onRewardedVideoShown()
        {
            Print("onRewardedVideoShown");
        }


        public void onRewardedVideoFinished(int amount, string name)
        {

            Print("onRewardedFinished");

            Views.Get<Assets.Scripts.View.M3StartViewHandler>().OnWatchedVideo();

        }

        public void onRewardedVideoClosed()
        {
            Print("onRewardedVideoClosed");
        }



        void Print(string text)
        {
            MonoBehaviour.print("UNITY-Blackies: " + text);
        }
    }

}
