/// <summary>
/// Holds one text string given at construction.
/// </summary>
public class TxtEvent {

	public string txt;

	public TxtEvent(string txt){
		this.txt = txt;
	}

}
