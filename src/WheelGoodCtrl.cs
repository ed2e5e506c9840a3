/*
 * Holds the reward that one wheel slot shows. The GoodSO overload sets a good with its name, count
 * and sprite. The sprite overload clears the good and stores the count only in the field matching
 * the reward type. Neither clears the other count fields, so a reused slot keeps old values there,
 * and readers should use the field that matches type.
 */
using UnityEngine;
using static Settings;

[System.Serializable]
public class WheelGoodCtrl : MonoBehaviour
{
  public Sprite sprite;
  public GoodSO goodSO;
  public string goodName;
  public int goodCount;
  public int moneyCount;
  public int crystalCount;
  public int passportCount;
  public int starCount;
  public int timeCount;
  public MiniGameReward type;

  public Vector3 position;

  public void Init(GoodSO _good, int _count)
  {
    goodSO = _good;
    goodName = goodSO.name.ToString();
    goodCount = _count;
    sprite = goodSO.sprite;
    type = MiniGameReward.GOOD;
  }
  public void Init(Sprite _sprite, MiniGameReward _type, int _count)
  {
    sprite = _sprite;
    goodSO = null;
    goodName = null;
    type = _type;

    if (type == MiniGameReward.MONEY)
    {
      moneyCount = _count;
    }
    if (type == MiniGameReward.CRYSTAL)
    {
      crystalCount = _count;
    }
    if (type == MiniGameReward.PASSPORT)
    {
      passportCount = _count;
    }
    if (type == MiniGameReward.STAR)
    {
      starCount = _count;
    }
    if (type == MiniGameReward.TIME)
    {
      timeCount = _count;
    }
  }
}
