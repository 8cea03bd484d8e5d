namespace zaltanix.corebase.user
{
    public class UserModel
    {
        /// <summary>
        /// Server timestamp, in seconds, of the player's last video reward.
        /// </summary>
        public int video_reward_time;
    }
}
