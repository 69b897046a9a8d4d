/*
 * Rank-list row for a tournament player. It shows rank, nickname, wave and match time and, when
 * reward info is given, the formatted reward amount and an icon chosen by reward type.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ElbeRix
{
    public class TourUserRankItem : BaseRankItem
    {
        public Text rank;
        public Text nickname;
        public Text wave;
        public Text matchTime;
        public Text reward;
        public Image rewardIcon;
        public Sprite[] rewardIconSprites;

        public void SetData(PlayerInfo player, RewardInfo rewardInfo, int top)
        {
            if (rank != null) rank.text = top.ToString();
            if (nickname != null) nickname.text = player.nickname;
            if (wave != null) wave.text = player.wave.ToString();
            if (matchTime != null) matchTime.text = player.maTime;
            if (rewardInfo == null)
            {
                return;
            }
            // "n0" formats with group separators and no decimals; for example, 12500 shows as
            // 12,500 in an English culture.
            if (reward != null) reward.text = rewardInfo.rewardGoldOrCrystal.ToString("n0");
            int icon = (int)rewardInfo.rewardType;
            // The reward type's integer value indexes the sprite list, and values past its end
            // leave the icon unchanged.
            if (rewardIcon != null && icon < rewardIconSprites.Length) rewardIcon.sprite = rewardIconSprites[icon];
        }
    }
}
