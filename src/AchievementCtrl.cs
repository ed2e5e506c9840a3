/*
 * Fills one achievement row with its description, a progress slider, a count, the reward and a
 * three-star rating, and decides whether the row shows the collect button, the slider or the
 * completed label. Populate stores the achievement that CollectClicked later reads, so it must run
 * first. Collecting adds the reward to crystals, plays the crystal animation from the reward text,
 * records the event on the server, sends an analytics event and passes the achievement to
 * LandmarkMuseumCtrl.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.Analytics;

public class AchievementCtrl : MonoBehaviour {

	public Image img1, img2, img3;
	public Sprite star_active, star_inactive;

	public TMP_Text txt_description;
	public Slider slider;
	public TMP_Text txt_count;
	public TMP_Text txt_reward;
	public GameObject btn_collect, txt_completed;

	public GameObject bg_grey, bg_yellow;

	private int id;
	private float percent;
	private Achievements achievement;

	// Use this for initialization
	void Start() {
	}

	// Update is called once per frame
	void Update() {
	}

	public void Populate(Achievements _achievement) {
		achievement = _achievement;

		txt_description.text = achievement.description;
		slider.minValue = 0;
		slider.maxValue = achievement.target;
		slider.value = achievement.current;
		// "n0" prints whole numbers with group separators; for example, 1500 / 3000 shows as
		// "1,500 / 3,000" under an English culture.
		txt_count.text = achievement.current.ToString("n0") + " / " + achievement.target.ToString("n0");
		txt_reward.text = "Reward    +" + achievement.reward.ToString();

		// Progress is computed as a float fraction. For example, current 50 and target 150 give
		// 0.333, which is not below 0.33 and so lights one star.
		percent = (float)achievement.current / (float)achievement.target;

		// Star bands are: below 0.33 no stars, below 0.66 one star, below 1.0 two stars, and all
		// three once current reaches target.
		if (percent < 0.33f) {
			img1.sprite = star_inactive;
			img2.sprite = star_inactive;
			img3.sprite = star_inactive;
		}
		else if (percent < 0.66f) {
			img1.sprite = star_active;
			img2.sprite = star_inactive;
			img3.sprite = star_inactive;
		}
		else if (percent < 1.0f) {
			img1.sprite = star_active;
			img2.sprite = star_active;
			img3.sprite = star_inactive;
		}
		else {
			img1.sprite = star_active;
			img2.sprite = star_active;
			img3.sprite = star_active;
		}

		// A collected row shows only the completed label on the yellow background. An uncollected
		// row uses the grey background and shows the reward, with the collect button when the
		// target is reached and the slider otherwise.
		if (achievement.collected) {
			txt_completed.SetActive(true);
			btn_collect.SetActive(false);
			txt_reward.gameObject.SetActive(false);
			slider.gameObject.SetActive(false);
			bg_grey.SetActive(false);
			bg_yellow.SetActive(true);
		}
		else {
			txt_completed.SetActive(false);
			txt_reward.gameObject.SetActive(true);

			if (achievement.current >= achievement.target) {
				slider.gameObject.SetActive(false);
				btn_collect.SetActive(true);
			}
			else {
				slider.gameObject.SetActive(true);
				btn_collect.SetActive(false);
			}

			bg_grey.SetActive(true);
			bg_yellow.SetActive(false);

		}

		// Collected rows move to the end and ready-to-collect rows move to the top, while rows
		// still in progress keep their place. Each call moves only its own row, so the final order
		// depends on the order in which rows are populated.
		if (achievement.collected) {
			this.gameObject.transform.SetAsLastSibling();
		}
		else if (achievement.current >= achievement.target) {
			this.gameObject.transform.SetAsFirstSibling();
		}
	}

	/// <summary>
	/// Pays out the stored achievement's reward. The crystal animation starts at the reward text's
	/// position, and LandmarkMuseumCtrl is told last.
	/// </summary>
	public void CollectClicked() {
		GameCtrl.instance.data.UpdateCrystals(achievement.reward);
		GameCtrl.instance.ShowCrystalCollectedAnimation(txt_reward.transform.position);
		GameCtrl.instance.serverCtrl.RecordOnServer("collect_" + achievement.reward);


		// analytics
		string analyticsEvent = "DiamondsCollected";
		Dictionary<string, object> analyticsParameters = new Dictionary<string, object>();
		analyticsParameters.Add("Achievements", achievement.reward);
		Analytics.CustomEvent(analyticsEvent, analyticsParameters);


		LandmarkMuseumCtrl.instance.CollectClicked(achievement);
	}
}
