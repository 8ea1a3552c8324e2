/// <summary>
/// Axis choices, serializable so they can be set in the inspector.
/// </summary>
[System.Serializable]
public enum ConstraintAxis
{
	X,
	Y,
	Z,
}
