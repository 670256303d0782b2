/// <summary> A screen or popup that the back (Escape) key can close; EscapeButtonHandler calls the last one registered. </summary>
public interface IEscapeBackable {
	void EscapeButtonAction();
}
