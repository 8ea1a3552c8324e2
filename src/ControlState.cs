/// <summary>
/// Values are stored by position; reordering or inserting members changes the meaning of any
/// serialized control state.
/// </summary>
[System.Serializable]
public enum ControlState
{
	//has to wait for first touch
	//happens if there is more then one finger on the screen
	//or no finger on the screen
	WaitingForFirstTouch,
	//waits for second touch to determine if its a camera or character move
	WaitingForSecondTouch,
	//moving the character
	MovingCharacter,
	//user started on a character and still on that finger
	//has to wait for the user to lift the finger
	WaitingForMovement,
	//zooming the camera
	ZoomingCamera,
	//rotating the camera
	RotatingCamera,
	//there is still a finger on the screen but its supposed to be neutral
	//example while zooming etc...
	WaitingForNoFingers,
}
