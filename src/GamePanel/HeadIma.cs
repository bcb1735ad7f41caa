/*
 * Shows the current player's head sprite and a health bar. The sprite is chosen by
 * Data.self.curPlayerI on enable. Each frame the bar's fill is set to curHp divided by maxHp.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace GamePanel
{
    public class HeadIma : MonoBehaviour
    {

        public Image headIma;
        public Image curHpIma;
        public Sprite[] headSprite;

        float tempFillAmount;

        private void OnEnable()
        {
            headIma.sprite = headSprite[Data.self.curPlayerI];
            curHpIma.fillAmount = 1;
        }

        private void Update()
        {
            tempFillAmount = Player.self.curHp / Player.self.maxHp;

            // The fill is written only when the ratio differs from what is already shown.
            if (tempFillAmount != curHpIma.fillAmount)
            {
                curHpIma.fillAmount = tempFillAmount;
            }
        }
    }

}
