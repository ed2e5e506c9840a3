/*
 * Lets the player drag the assistant around while keeping it inside the camera view. Touching the
 * left or right trigger colliders flips the character, bubble and text to face the other way.
 * Start picks the facing from the starting x, then computes the camera's world bounds and the
 * assistant's size in world units. The edge colliders are enabled only between mouse down and
 * mouse up, so flips happen only while dragging.
 */
using UnityEngine;
using TMPro;

public class AssistantCtrl : MonoBehaviour {

	public GameObject bubble;
	public TMP_Text bubbleText;

	public RectTransform panelRectTransform;
	public GameObject character;

	public GameObject colliderLeft;
	public GameObject colliderRight;

	private Vector3 distance;
	private float positionX, positionY;
	private float initialX, initialY;

	private string initialString = "";

	private Vector2 targetRectSize;

	private Rect cameraRect;
	private Rect panelRect;

	// Use this for initialization
	void Start() {
		// A negative x means the character starts on the left half and faces right at normal
		// scale.
		if (character.transform.position.x < 0.0f) {
			CharacterOnLeft();
		}
		else {
			CharacterOnRight();
		}

		CalculateBoundries();

		UpdateInitialXY();

		colliderLeft.SetActive(false);
		colliderRight.SetActive(false);
	}

	/// <summary>
	/// cameraRect comes from the screen corners converted to world space. The assistant's rect is
	/// scaled by camera world width over panel width. For example, a camera width of 10, a panel
	/// width of 1000 and an assistant width of 200 give 2.
	/// </summary>
	void CalculateBoundries() {
		Vector3 bottomLeft = Camera.main.ScreenToWorldPoint(Vector3.zero);
		Vector3 topRight = Camera.main.ScreenToWorldPoint(new Vector3(Camera.main.pixelWidth, Camera.main.pixelHeight));

		cameraRect = new Rect(bottomLeft.x, bottomLeft.y, topRight.x - bottomLeft.x, topRight.y - bottomLeft.y);

		panelRect = GameCtrl.instance.GetRealRectSize(this.panelRectTransform.gameObject);
		Rect targetRect = GameCtrl.instance.GetRealRectSize(this.gameObject);


		float diff = cameraRect.width / panelRect.width;

		targetRectSize = targetRect.size * diff;
	}

	// Update is called once per frame
	void Update() {

	}

	void CharacterOnLeft() {
		character.transform.localScale = new Vector3(1, 1, 1);
		bubble.transform.localScale = new Vector3(1, 1, 1);
		bubbleText.transform.localScale = new Vector3(1, 1, 1);
	}

	void CharacterOnRight() {
		// A scale of -1 on x mirrors the character, bubble and text together, so the text stays
		// readable relative to its bubble.
		character.transform.localScale = new Vector3(-1, 1, 1);
		bubble.transform.localScale = new Vector3(-1, 1, 1);
		bubbleText.transform.localScale = new Vector3(-1, 1, 1);
	}


	void OnTriggerEnter2D(Collider2D collision) {
		if (collision.gameObject.CompareTag("CharacterColliderLeft")) {
			CharacterOnLeft();
		}
		else if (collision.gameObject.CompareTag("CharacterColliderRight")) {
			CharacterOnRight();
		}
	}

	/// <summary>
	/// Subtracting the grab offset taken in OnMouseDown keeps the object from jumping to the
	/// cursor. distance.z keeps it at its original screen depth.
	/// </summary>
	void OnMouseDrag() {
		Vector3 curPosition = new Vector3(Input.mousePosition.x - positionX, Input.mousePosition.y - positionY, distance.z);
		Vector3 curWorldPosition = Camera.main.ScreenToWorldPoint(curPosition);

		transform.position = curWorldPosition;

		// The x and y minimums are shifted by the assistant's size, which assumes its pivot is at
		// the top right corner.
		transform.position = new Vector3(
			Mathf.Clamp(transform.position.x, cameraRect.xMin + targetRectSize.x, cameraRect.xMax),
			Mathf.Clamp(transform.position.y, cameraRect.yMin + targetRectSize.y, cameraRect.yMax),
			transform.position.z);
	}

	void OnMouseDown() {
		Debug.Log("ONMOUSEDOWN");
		colliderLeft.SetActive(true);
		colliderRight.SetActive(true);

		UpdateInitialXY();

		// Records the object's screen position; the cursor's offset from it becomes the drag
		// offset.
		distance = Camera.main.WorldToScreenPoint(transform.position);

		positionX = Input.mousePosition.x - distance.x;
		positionY = Input.mousePosition.y - distance.y;
	}

	public void OnMouseUp() {
		colliderLeft.SetActive(false);
		colliderRight.SetActive(false);
	}

	public void UpdateInitialXY() {
		initialX = transform.position.x;
		initialY = transform.position.y;
	}


}
