using UnityEngine;

/// <summary>
/// The rows of production slots under this object: their padding, cell height, spacing and
/// columns, from which SlotsAreaResizer sizes the slots area to fit the slots shown.
/// </summary>
public class SlotsLayoutGroup : MonoBehaviour {
	public float paddingTop = 20f;
	public float paddingBottom = 20f;
	public float cellHeight = 180f;
	public float spacingY = 20f;
	public int columns = 4;

	/// <summary>
	/// Space above and below the rows together.
	/// </summary>
	public float GetPadding(){
		return paddingTop + paddingBottom;
	}

	/// <summary>
	/// Height of the rows the active slots fill, with spacing between rows. Example: 6 active
	/// slots in 4 columns make 2 rows, 2 * 180 + 20 = 380.
	/// </summary>
	public float GetLayoutHeight(){
		int activeChildren = 0;
		for (int i = 0; i < transform.childCount; i++){
			if (transform.GetChild(i).gameObject.activeSelf){
				activeChildren++;
			}
		}

		if (activeChildren == 0){
			return 0f;
		}

		int rows = Mathf.CeilToInt(activeChildren / (float)columns);
		return rows * cellHeight + (rows - 1) * spacingY;
	}
}
