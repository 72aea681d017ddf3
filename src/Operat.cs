/// <summary>
/// Internal enum of input operations: none, or a drag or click to the left or right.
/// </summary>
internal enum Operat
{
	None,
	DragLeft,
	DragRight,
	ClickLeft,
	ClickRight
}
