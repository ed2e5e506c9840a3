/*
 * Frames a target object with four panels around a hole, so everything except the target is
 * covered. UpdateToGameObject moves the hole onto the target and gives it the target's size from
 * GameCtrl. It then sizes the left and right panels by width and the top and bottom panels by
 * height. Each size is the distance from the container's edge to the hole's matching offset.
 */
using UnityEngine;

[ExecuteInEditMode]
public class HoleResizer : MonoBehaviour
{
    public RectTransform top;
    public RectTransform bottom;
    public RectTransform left;
    public RectTransform right;
    
    public RectTransform hole;
    public RectTransform rect;

    GameObject go;

    void Start()
    {
    }

    void Update()
    {
        if (go == null)
        {
            return;
        }
    }

    public void UpdateToGameObject(GameObject _go)
    {
        go = _go;
        float horizontalLength = 0.0f;
        
        hole.gameObject.transform.position = go.transform.position;
        hole.sizeDelta =  GameCtrl.instance.GetRealRectSize(go).size;
        
        // With the hole offsets measured from the container's centre, a container 1000 wide and a
        // hole left edge at -100 give the left panel 500 - 100 = 400.
        horizontalLength = rect.rect.width / 2 + hole.offsetMin.x;
        left.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, horizontalLength);
        
        horizontalLength = rect.rect.width / 2 - hole.offsetMax.x;
        right.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, horizontalLength);
        float verticalLength = 0.0f;
        
        verticalLength = rect.rect.height / 2 - hole.offsetMax.y;
        top.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, verticalLength );
        

        // The top and bottom panels span only between the inner edges of the left and right
        // panels, filling the gap above and below the hole.
        top.offsetMin = new  Vector2(left.offsetMax.x, top.offsetMin.y);
        top.offsetMax = new  Vector2(right.offsetMin.x, top.offsetMax.y);
        
        bottom.offsetMin = new  Vector2(left.offsetMax.x, bottom.offsetMin.y);
        bottom.offsetMax = new  Vector2(right.offsetMin.x, bottom.offsetMax.y);
        
        
        verticalLength = rect.rect.height / 2 + hole.offsetMin.y;
        bottom.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, verticalLength);
        
        Show();
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        // Hiding clears the target as well as deactivating the frame.
        go = null;
        gameObject.SetActive(false);
    }
}
