using System;

/// <summary>
/// Two int values (row and column, or two indexes).
/// </summary>
[Serializable]
public class PairInt
{
	public int First;
	public int Second;

	public PairInt ()
	{
	}

	public PairInt (int first, int second)
	{
		SetValues (first, second);
	}

	public void SetValues (int first, int second)
	{
		First = first;
		Second = second;
	}
}
