// The code's string-hiding helper: it hands back its text unchanged.
public static class Module1
{
	public static string SERT(string text, int key)
	{
		return text;
	}
}
