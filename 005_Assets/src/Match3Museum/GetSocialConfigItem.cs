namespace Match3Museum
{
    /// <summary>
    /// The invites' settings from the server variable "getsocial_settings": the coins for each
    /// friend who joins and the level from which the invite window is offered.
    /// </summary>
    public class GetSocialConfigItem
    {
        public int RewardAmount { get; private set; }
        public int EnableLevel { get; private set; }

        public void DeSerialize(IDataRepository dic)
        {
            RewardAmount = dic.Get("reward_amount", 0);
            EnableLevel = dic.Get("enable_level", 0);
        }
    }
}
