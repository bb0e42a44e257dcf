/// <summary>
/// An interface whose one method is handed a TouchController.TouchObject.
/// </summary>
public interface ITouchListener {
	void Touched(TouchController.TouchObject touch);
}
