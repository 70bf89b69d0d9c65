
/// <summary>
/// Shared values; dataPath is the save file's path prefix, so dataPath + "tag=X" names tag X.
/// </summary>
public static class Funcoes {

	public static string dataPath = "pinhockey.txt?";
}
