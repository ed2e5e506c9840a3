/*
 * Configures one reward basket. Populate stores a reward type and amount, shows the amount as text
 * and swaps the star sprite to match the type. The star is shown again whenever the basket is
 * re-enabled. A trigger hit from a DestroyPool-tagged object, or a ResetValues call, re-enables
 * the collider and deactivates the basket so it can be reused.
 */
using UnityEngine;
using static Settings;

public class BasketController : MonoBehaviour
{  
    [SerializeField] public Collider2D coll;
    [SerializeField] public GameObject Star;
    [SerializeField] public TextMesh txt;
    [SerializeField] public Sprite moneySprite;
    [SerializeField] public Sprite crystalSprite;
    [SerializeField] public Sprite starSprite;
    public MiniGameReward type;
    public int number;
    
    public void Populate(MiniGameReward _type, int _number)
    {
        type = _type;
        number = _number;

        txt.text = number.ToString();
        // A type other than CRYSTAL, MONEY or STAR keeps whatever sprite the star already had.
        if (type == MiniGameReward.CRYSTAL) {
            this.Star.GetComponent<SpriteRenderer>().sprite = crystalSprite;
        } else if (type == MiniGameReward.MONEY) {
            this.Star.GetComponent<SpriteRenderer>().sprite = moneySprite;
        } else if (type == MiniGameReward.STAR) {
            this.Star.GetComponent<SpriteRenderer>().sprite = starSprite;
        }
    }



    void OnEnable()
    {
        // The null check skips showing the star again when Star is not assigned.
        if (this.Star != null) {
            this.Star.SetActive(true);
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "DestroyPool")
        {
            // The collider is turned back on before deactivating, so the basket can collide again
            // the next time it is activated.
            coll.enabled = true;
            this.gameObject.SetActive(false);
        }
    }

    public void ResetValues()
    {
        coll.enabled = true;
        this.gameObject.SetActive(false);
    }


}
