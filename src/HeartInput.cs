using UnityEngine;
using UnityEngine.EventSystems;

public class HeartInput : StandaloneInputModule {
	public delegate void SwipeEvent(MoveDirection direction);
	public event SwipeEvent OnSwipe;

	/// <summary>
	/// Static, so any code can hand the next drag to this object; it applies once and is then
	/// cleared.
	/// </summary>
	public static GameObject dragFocusObject;

	protected override void ProcessDrag (PointerEventData pointerEvent) {
		if (dragFocusObject != null) {
			pointerEvent.pointerDrag = dragFocusObject;
			dragFocusObject = null;
		}
		base.ProcessDrag (pointerEvent);
	}

	public PointerEventData GetPointerData (int id = PointerInputModule.kMouseLeftId) {
		return GetLastPointerEventData (id);
	}

	public bool PointerData (int id, out PointerEventData data, bool create = false) {
		return GetPointerData (id, out data, create);
	}

	public PointerEventData GetTouchPointer (Touch input, out bool pressed, out bool released) {
		return GetTouchPointerEventData (input, out pressed, out released);
	}

	//swipe
	private float screenDiagonalSize;
	private float minSwipeDistancePixels;
	private bool touchStarted = false;
	private Vector2 touchStartPos;

	protected override void Awake () {
		base.Awake ();
		//test event
		OnSwipe += (direction) => {
			Debug.Log ("Swipe " + direction);
		};

		// Configure the swipe detection variables 
		screenDiagonalSize = Mathf.Sqrt (
			(Screen.width * Screen.width) +
			(Screen.height * Screen.height));
		// A swipe must travel more than a tenth of the screen diagonal, e.g. 1920x1080 gives about
		// 220 pixels.
		minSwipeDistancePixels = screenDiagonalSize * 0.1f;
	}

	private void Update ()
	{
		if (Input.touchCount > 0)
		{
			// Only the first touch is tracked for swipes.
			Touch touch = Input.touches[0];
			switch (touch.phase)
			{
			case TouchPhase.Began:
				// Mark the time and position of the touch when it first happens
				touchStarted = true;
				touchStartPos = touch.position;
				break;

			case TouchPhase.Ended:
				if (touchStarted)
				{
					TestForSwipeGesture(touch);
					// A touch that ends without a recorded Began is ignored.
					touchStarted = false;
				}
				break;
			case TouchPhase.Canceled:
				touchStarted = false;
				break;
			case TouchPhase.Stationary:
			case TouchPhase.Moved:
				break;
			}
		}
	}

	private void TestForSwipeGesture(Touch touch)
	{
		// Check to see if the touch moved enough to be considered a swipe
		// Otherwise just return as a normal tap
		Vector2 endPos = touch.position;
		float swipeDistance = Vector2.Distance(endPos, touchStartPos);
		if (swipeDistance > minSwipeDistancePixels)
		{
			// Get the direction of the swipe
			float swipeY = endPos.y - touchStartPos.y;
			float swipeX = endPos.x - touchStartPos.x;

			// Calculate the angle and rotate by 45 degrees.
			// This ensures that angle ranges are balanced for up, down,
			// left, and right swipe directions.
			float angle = Mathf.Rad2Deg * Mathf.Atan2(swipeX, swipeY);
			// Shifting by 45 centres each direction on a 90 degree band; adding 360 keeps the
			// value positive, e.g. -90 (left) becomes 315, which is Left.
			angle = (360 + angle + 45) % 360;

			if (angle < 90) {
				// OnSwipe always has the logging handler from Awake, so it is never null here.
				OnSwipe (MoveDirection.Up);
			} else if (angle < 180) {
				OnSwipe (MoveDirection.Right);
			} else if (angle < 270) {
				OnSwipe (MoveDirection.Down);
			} else {
				OnSwipe (MoveDirection.Left);
			}
		}
	}
}
