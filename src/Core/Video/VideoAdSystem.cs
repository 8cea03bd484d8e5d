using System;

namespace zaltanix.video
{
    /// <summary>
    /// Plain stand-in for the video ad service: it holds the callback waiting for the ad's result.
    /// </summary>
    public class VideoAdSystem
    {
        public Action<bool> _onVideoShownAction;
    }
}
