/*
 * Scales the attached sprite every frame, also in edit mode, so it fills the main orthographic
 * camera's view. Width and height are scaled separately, so the sprite's aspect ratio is not kept.
 */
using UnityEngine;

[ExecuteInEditMode]
public class FullscreenSprite : MonoBehaviour {
    private SpriteRenderer sr;

    void Awake()
    {
        this.sr = GetComponent<SpriteRenderer>();
    }

    void Update()
    {
        if (this.sr == null) {
            return;
        }
        
        this.SetSize();
    }

    private void SetSize ()
    {
        transform.localScale = new Vector3(1, 1, 1);
       
        float width = sr.sprite.bounds.size.x;
        float height = sr.sprite.bounds.size.y;
        // Example: orthographicSize 5 on a 1920x1080 screen gives a view 10 world units high and
        // about 17.78 wide.
        float worldScreenHeight = (float)(Camera.main.orthographicSize * 2.0);
        float worldScreenWidth = worldScreenHeight / Screen.height * Screen.width;
        transform.localScale = new Vector2(worldScreenWidth / width, worldScreenHeight / height);
    }
}
