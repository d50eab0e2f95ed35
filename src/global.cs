public static class global
{
	public static string gameHashCode = string.Empty;
	public static string username = string.Empty;
	public static string userpassword = string.Empty;
	// The online variable server; by default on this machine.
	public static string URL_GetSetVariable = "http://localhost:8090/";
}
