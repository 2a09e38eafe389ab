/// <summary>
/// Two values returned together.
/// </summary>
public class Pair<A, B>
{
	public A First;
	public B Second;

	public Pair(A first, B second)
	{
		First = first;
		Second = second;
	}
}
