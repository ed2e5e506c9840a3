/*
 * Lists achievements in a scroll view. The first Populate clears the container and instantiates
 * one prefab per data achievement, staggered by coroutines. Once the last prefab is added, every
 * entry is filled and shown. Later Populate calls only refill the existing entries.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LandmarkAchievementsCtrl : MonoBehaviour
{
	public GameObject achievementPrefab;

	public GameObject container;

	public GameObject achievementsWithBG;

	private DataCtrl data;

	private bool addedToHierarchy;

	private List<AchievementCtrl> achievements;
	private AchievementCtrl achievement;

	private ScrollRect scrollRect;



	void Start ()
	{

	}

	void Update()
	{
    }

    public void Hide ()
	{
		gameObject.SetActive(false);

		if (achievements == null)
		{
			return;
		}

		for(int i=0; i< achievements.Count; i++)
		{
			achievements[i].gameObject.SetActive(false);
		}
	}

	public void Show ()
	{
		gameObject.SetActive(true);

		achievementsWithBG.SetActive(false);
	}

	private void SetData()
	{
		if (data == null || data != GameCtrl.instance.data)
		{
			data = GameCtrl.instance.data;
		}
	}

	private void Init()
	{
		SetData();

		scrollRect = gameObject.GetComponent<ScrollRect>();
	}

	public void Populate()
	{
		GameCtrl.instance.UpdateAchievements();

		Show();

		Init();

		scrollRect.horizontalNormalizedPosition = 0.0f;

		if (addedToHierarchy == true)
		{
			ShowAchievements();
		}
		else
		{
			InitPrefabs();
		}
	}

	private void ShowAchievements()
	{
		for (int i = 0; i < achievements.Count; i++)
		{
			if (gameObject.activeInHierarchy)
			{
				StartCoroutine(ShowAchievementCoroutine(i, 0.01f));
			}
		}
	}

	IEnumerator ShowAchievementCoroutine(int i, float delay)
	{
		if (gameObject.activeInHierarchy)
		{
			yield return new WaitForSeconds(delay);

			achievements[i].Populate(data.achievements[i]);

			achievements[i].gameObject.SetActive(true);

			// achievementsWithBG, which Show hides, turns on once an entry past index 10 is shown.
			if (i > 10)
			{
				achievementsWithBG.SetActive(true);
			}
		}
	}

	private void InitPrefabs()
	{
		if (addedToHierarchy == true)
		{
			return;
		}

		foreach (Transform child in container.transform)
		{
			Destroy(child.gameObject);
		}

		achievements = new List<AchievementCtrl>();

		for (int i = 0; i < data.achievements.Length; i++)
		{
			// Coroutines are started only while the object is active, because Unity cannot start
			// them on an inactive object.
			if (gameObject.activeInHierarchy)
			{
				// Item i waits i × 0.01 s, so item 5 appears after 0.05 s, which spreads
				// instantiation over time.
				StartCoroutine(InitPrefabCoroutine(i, i * 0.01f));
			}
		}
	}

	IEnumerator InitPrefabCoroutine(int i, float delay)
	{
		if (gameObject.activeInHierarchy)
		{
			yield return new WaitForSeconds(delay);

			achievement = Instantiate(achievementPrefab, container.transform).GetComponent<AchievementCtrl>();
			achievement.gameObject.SetActive(false);
			achievements.Add(achievement);

			// Only the coroutine that adds the last prefab sets addedToHierarchy and triggers
			// ShowAchievements.
			if (achievements.Count == data.achievements.Length)
			{
				addedToHierarchy = true;

				ShowAchievements();
			}
		}
	}
}
