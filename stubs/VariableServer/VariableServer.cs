// Stand-in for the game's online variable server (the PHP script behind global.URL_GetSetVariable):
// an HTTP listener on this machine. For PHP_action=SetVariable it keeps PHP_varValue under
// PHP_username and PHP_variable in memory and answers with what it stored.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;

public class VariableServer
{
	// Keyed by username + "/" + variable.
	public readonly Dictionary<string, string> Values = new Dictionary<string, string> ();
	readonly HttpListener listener = new HttpListener ();

	public VariableServer (string prefix)
	{
		listener.Prefixes.Add (prefix);
		listener.Start ();
		new Thread (() => {
			while (true)
				Answer (listener.GetContext ());
		}) { IsBackground = true }.Start ();
	}

	void Answer (HttpListenerContext context)
	{
		var form = HttpUtility.ParseQueryString (new StreamReader (context.Request.InputStream).ReadToEnd ());
		string answer = string.Empty;
		if (form["PHP_action"] == "SetVariable") {
			string key = form["PHP_username"] + "/" + form["PHP_variable"];
			lock (Values)
				Values[key] = form["PHP_varValue"];
			answer = "stored " + key + " = " + Values[key];
		}
		byte[] body = Encoding.UTF8.GetBytes (answer);
		context.Response.OutputStream.Write (body, 0, body.Length);
		context.Response.Close ();
	}

	static void Main (string[] args)
	{
		new VariableServer (args[0]);
		Console.WriteLine ("Variable server listening at " + args[0]);
		Thread.Sleep (Timeout.Infinite);
	}
}
