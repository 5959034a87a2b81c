/// <summary>
/// Four swipe directions, numbered 0 to 3 in declaration order.
/// </summary>
public enum ISN_SwipeDirection {
	Left,
	Right,
	Up,
	Down,
}
