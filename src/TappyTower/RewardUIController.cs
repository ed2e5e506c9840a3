/*
 * Plays a staged reward sequence. Reward clears the box and diamond controllers, then a coroutine
 * hides the congratulations text, sunburst and reward panel, waits one frame, and hands off to
 * ShowReward. ShowReward counts the first value up on screen and plays the reward sound. It then
 * reveals the congratulations text and sunburst, fills the boxes, and after two seconds fills the
 * diamonds and shows the second value.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace TappyTower {
    public class RewardUIController : MonoBehaviour {
        public GameObject congratsText;
        public GameObject sunburst;
        public GameObject reward;
        public Text rewardText1;
        public Text rewardText2;

        public BoxesCtrl boxesCtrl;
        public DiamondsCtrl diamondsCtrl;
        /// <summary>
        /// Set true when the sequence starts and cleared only after the diamonds are populated, so
        /// Reward calls made during the sequence are ignored.
        /// </summary>
        bool isRewarding;


        public void Reward(int rewardValue1, int rewardValue2) {
            if(!isRewarding) {
                boxesCtrl.DoReset();
                diamondsCtrl.DoReset();

                StartCoroutine(CRPlayRewardAnim(rewardValue1, rewardValue2));
            }
        }

        public void Close() {
            if(!isRewarding) {

            }
        }

        IEnumerator CRPlayRewardAnim(int rewardValue1, int rewardValue2) {
            isRewarding = true;

            congratsText.SetActive(false);
            reward.SetActive(false);
            sunburst.SetActive(false);

            // The hidden objects stay off for at least one frame before ShowReward reactivates the
            // reward panel.
            yield return new WaitForEndOfFrame();

            StartCoroutine(ShowReward(rewardValue1, rewardValue2));
        }

        IEnumerator ShowReward(int rewardValue1, int rewardValue2) {
            reward.SetActive(true);

            rewardText1.text = "0";
            rewardText2.text = "0";

            // Advances one number per frame, so a value of 30 takes 30 frames; zero or a negative
            // value skips the loop and leaves "0" shown.
            for(int n = 1; n <= rewardValue1; n++) {
                rewardText1.text = n.ToString();
                yield return null;
            }

            SoundManager.Instance.PlaySound(SoundManager.Instance.rewarded, false, true, 1f);

            congratsText.SetActive(true);
            sunburst.SetActive(true);

            boxesCtrl.Populate(rewardValue1);

            // Diamonds and the second text wait two seconds after the boxes appear.
            yield return new WaitForSeconds(2f);

            diamondsCtrl.Populate(rewardValue2);
            rewardText2.text = rewardValue2.ToString();

            isRewarding = false;
        }
    }
}
