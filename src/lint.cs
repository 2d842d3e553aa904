/// <summary>
/// An index between min and max, both included. Next and Previous wrap around the ends,
/// NextClamp and PreviousClamp stop at them. Value is stored as given.
/// </summary>
public class lint
{
	private int min;
	private int max;
	
	public int Value { get; set; }
	
	public lint(int min, int max)
	{
		this.min = min;
		this.max = max;
		Value = min;
	}
	
	public void Next()
	{
		Value = Value >= max ? min : Value + 1;
	}
	
	public void Previous()
	{
		Value = Value <= min ? max : Value - 1;
	}
	
	public void NextClamp()
	{
		Value = Value >= max ? max : Value + 1;
	}
	
	public void PreviousClamp()
	{
		Value = Value <= min ? min : Value - 1;
	}
}
