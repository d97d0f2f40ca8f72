/*
 * Turns mouse clicks and single touches into card selection. On each press it logs the pointer
 * position and any 2D colliders under it, then raycasts into the 3D scene. A hit card has its
 * selection toggled through its CardPosition unless it is melded, and may be flagged as the picked
 * dumped card. When the card is melded in strategy mode, its drag offset is recorded and the combo
 * detector is moved beside its player's meld anchor. Outside strategy mode, Update pushes the
 * detector's z forward each frame and clears the dumped-card pick; other scripts read the results
 * through the flag getters.
 */
using UnityEngine;

public class TouchGameObjectController : MonoBehaviour
{
	public bool isDetectingCollider2D;
	public bool resetPositionAfterDragging;
	private Vector3 initialPos;
	private Quaternion initialRotation;
	public GUIText status;
	
	private string card = " ";
	private CardPosition[] position;
	public CardInHand cardInHand;
	public Transform[] meldPosition;
	public bool touchOnly = true;
	/// <summary>
	/// Static, so one dragging state is shared by every controller instance and read through
	/// IsCardDragging.
	/// </summary>
	private static bool isDragging = false;
	private bool isCardToggled = false;
	public bool isDumpedCard = false;
	private Vector3 offset;
	private Transform dragPos;
	private float distance;

	public GameObject comboDetector;
	private ComboDetector[] combo;
	public ComboCheck check;

	private GameObject yourCard;

	/// <summary>
	/// Depth given to the combo detector; it grows while not in strategy mode and resyncs to the
	/// detector's own z in strategy mode.
	/// </summary>
	private float z;

	public bool showDebugGui;

	void Start()
	{
		initialPos = this.transform.position;
		initialRotation = transform.rotation;

		combo = comboDetector.GetComponents<ComboDetector>();

		// Parks the detector far from the play area until a melded card is picked.
		comboDetector.transform.position = new Vector3(999, 999, 999);

		isDumpedCard = false;
		isCardToggled = false;
	}
	
	void Update()
	{
		if (!check.IsStrategyMode()) {

			// Advances 0.05 per frame, so after 20 frames outside strategy mode z has grown by
			// 1.0; the detector keeps its x and y.
			z += 0.05f;
			combo[0].UpdateDetectPosition(new Vector3(comboDetector.transform.position.x, comboDetector.transform.position.y, z), meldPosition);
			isDumpedCard = false;
			// Cleared at the start of each frame, so outside strategy mode a dumped-card pick made
			// later in this Update lasts only until the next frame.
			yourCard = null;

		} else {

			z = comboDetector.transform.position.z;

		}

		// Mouse inputs.
		if(Input.touchCount == 0) {

			// On mouse button click.
			if(Input.GetMouseButtonDown(0)) {
				DetectTouchCoordinate();
				DetectGameObject2D();
				DetectGameObject3D();
			}

			// On mouse button down.
			if(Input.GetMouseButton(0)) {
			}

			// On mouse button up.
			if(Input.GetMouseButtonUp(0)) {
				if (isDragging == true) {

				}
			}

		}
		// Touch inputs.
		else if(Input.touchCount == 1) {

			// On touch click.
			if(Input.GetTouch(0).phase == TouchPhase.Began) {
				DetectTouchCoordinate();
				DetectGameObject2D();
				DetectGameObject3D();
			}

			// On touch stationary.
			if(Input.GetTouch(0).phase == TouchPhase.Stationary) {
	        }

			// On touch moved.
			if(Input.GetTouch(0).phase == TouchPhase.Moved) {
	        }

			// On touch end.
			if(Input.GetTouch(0).phase == TouchPhase.Ended) {
				if (isDragging == true) {
	      
				}
			}

		}
	}
	
	void OnGUI()
	{
		if (showDebugGui) {
			status.text = "You touched " + card + ".";
		} else {
			status.text = " ";
		}
	}
	
	void OnTriggerEnter2D(Collider2D col)
	{
		print("[ Touch Game Object Controller ] --> Collider name: " + col.name);
	}
	
	void OnTriggerEnter(Collider col)
	{
		print("[ Touch Game Object Controller ] --> Collider name: " + col.name);
	}
	
	private void DetectGameObject2D()
	{
        RaycastHit2D hit;
        Vector2 touchPosition;

		if(Input.touchCount > 0)
		{
			// Touch takes priority over the mouse when any finger is down; the point is converted
			// to world space before the 2D queries.
			hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position), Vector2.zero);
			touchPosition = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
		} else {
			hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
			touchPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		}

		Collider2D[] colliders = Physics2D.OverlapPointAll(touchPosition);

		if(colliders.Length > 0) {
			foreach(Collider2D col in colliders) {
				print("[ Touch Game Object Controller ] --> Collider name: " + col.gameObject.name);
			}
		}
	}
	
	private void DetectGameObject3D()
	{
        RaycastHit hit;
        Ray ray;

		if(Input.touchCount > 0)
		{
			ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
		}
		else
		{
			ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		}

        // Only the nearest 3D collider within 100 units along the pointer ray is handled.
        if(Physics.Raycast(ray,out hit, 100))
		{
			// The hit object is expected to carry a CardPosition; the first one found is read and
			// changed below.
			position = hit.collider.gameObject.GetComponents<CardPosition>();

			 // if card is melded you can't select it to play
			if (position[0].isMelded)
			{
				print("[ Touch Game Object Controller ] --> This card is non-toggable. (" + hit.collider.gameObject.name + ")");
			}
			else
			{
				position[0].ToggleSelectedCard();
				if (check.IsStrategyMode())
				{
					// In strategy mode the flag mirrors the card's own toggle state; otherwise any
					// toggle of an unmelded card sets it to true.
					isCardToggled = position[0].isToggled;
				}
				else
				{
					isCardToggled = true;
				}
			}

			print("[ Touch Game Object Controller ] --> Collider name: " + hit.collider.gameObject.name);
			print("[ Touch Game Object Controller ] --> Toggle Status: " + position[0].IsDumpedCardToggled());

			card = hit.collider.gameObject.name;

			// A card counts as the picked dumped card only when its dumped toggle is set and it is
			// not melded.
			if(position[0].IsDumpedCardToggled() && !position[0].isMelded) {

				print("[ Touch Game Object Controller ] --> Dump strategy ready! ");
				yourCard = hit.collider.gameObject;
				isDumpedCard = true;

			} else {
				print("[ Touch Game Object Controller ] --> Dump strategy not ready! ");
			}

			print("PLAYER'S SUIT: " + cardInHand.GetSuit(position[0].getPlayerIndex(), position[0].getCardValueIndex()));
			print("PLAYER'S VALUE: " + cardInHand.GetCardValue(position[0].getPlayerIndex(), position[0].getCardValueIndex()));

			// next lines are for melded card drag'n'drop
			if(check.IsStrategyMode() == true && position[0].isMelded == true)
			{
				dragPos = hit.transform;
				// Depth from camera to card; with the card at z 0 and the camera at z -10 this is
				// 10, so ScreenToWorldPoint maps the pointer onto the card's plane.
				distance = hit.transform.position.z - Camera.main.transform.position.z;
				Vector3 v3;
				// The mouse is used unless touchOnly is set and a finger is down.
				if(touchOnly == false || Input.touchCount == 0)
				{
					v3 = new Vector3(Input.mousePosition.x, Input.mousePosition.y, distance);
				}
				else
				{
					v3 = new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, distance);
				}
				v3 = Camera.main.ScreenToWorldPoint(v3);
				// Offset between the card and the pointer's world point at card depth, kept for
				// the drag.
				offset = dragPos.position - v3;
				isDragging = check.IsStrategyMode();

				combo[0].SetCurrentCardValue(position[0].getCardValueIndex());
				combo[0].UpdateDetectPosition(Camera.main.ScreenToWorldPoint(v3), meldPosition);
				// The detector is then moved again to 7 units right of the player's meld anchor
				// and 0.18 below the card; player indexes outside 0 to 2 skip this move.
				switch(position[0].getPlayerIndex())
				{
				case 0:
					combo[0].UpdateDetectPosition(new Vector3(meldPosition[0].position.x + 7f, position[0].gameObject.transform.position.y - 0.18f, position[0].gameObject.transform.position.z) , meldPosition);
					break;
				case 1:
					combo[0].UpdateDetectPosition(new Vector3(meldPosition[1].position.x + 7f, position[0].gameObject.transform.position.y - 0.18f, position[0].gameObject.transform.position.z) , meldPosition);
					break;
				case 2:
					combo[0].UpdateDetectPosition(new Vector3(meldPosition[2].position.x + 7f, position[0].gameObject.transform.position.y - 0.18f, position[0].gameObject.transform.position.z) , meldPosition);
					break;
				}
				if(position[0].isMelded == false)
				{
					position[0].setCardGroupNumber(ComboDetector.GetGroupNumber());
				}
			}
		}
	}
	
	private void DetectTouchCoordinate()
	{
		Vector3 myVector = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		Vector2 mousePos = new Vector2( myVector.x, myVector.y );

		if(Input.touchCount > 0) {
			Vector3 myVector2 = Camera.main.ScreenToWorldPoint( Input.GetTouch( 0 ).position );
			Vector2 tchPos = new Vector2( myVector2.x, myVector2.y );
			print( "TOUCH COORDINATE: (" + tchPos.x + ", " + tchPos.y + ")" );
		} else {
			print( "TOUCH COORDINATE: (" + Input.mousePosition.x + ", " + Input.mousePosition.y + ")"  );
		}
	}

	public static bool IsCardDragging() { return isDragging; }
	public bool IsPlayerPickedDumpedCard() { return isDumpedCard; }
	public bool IsCardToggled() { return isCardToggled; }
	/// <summary>
	/// Flips isCardToggled so callers can reset or re-arm the selection state.
	/// </summary>
	public void ToggleFlag()
	{
		if (isCardToggled) isCardToggled = false;
		else isCardToggled = true;
	}
}
