// Local stand-in for the two servers the game talks to: the spreadsheet web app that GSFUBase loads
// its remote settings from (GetData answers the rows file as a JSON array, SetData stores a row and
// answers "RCVD OK"), and the analytics collector that GoogleAnalytics sends hits to (each hit is
// logged and answered 200). The game reaches the collector through http_proxy, so a request whose
// target is a whole URL is taken as well.
using System.Text.Json;
using System.Text.Json.Nodes;

public static class WebServices
{
	/// <summary>Starts the server on 127.0.0.1:port with the rows of rowsPath; port 0 picks a free one.</summary>
	public static WebApplication Start(int port, string rowsPath)
	{
		WebApplicationBuilder builder = WebApplication.CreateSlimBuilder();
		builder.Logging.ClearProviders();
		builder.WebHost.UseUrls("http://127.0.0.1:" + port);
		WebApplication app = builder.Build();
		object gate = new object();

		app.Run(async context =>
		{
			HttpRequest request = context.Request;
			if (request.Path.Value.EndsWith("/collect"))
			{
				Console.WriteLine("[analytics] hit: t=" + request.Query["t"] + " cd=" + request.Query["cd"] + " ec=" + request.Query["ec"] + " ea=" + request.Query["ea"] + " cid=" + request.Query["cid"]);
				await context.Response.WriteAsync("");
				return;
			}

			string action = request.Query["action"];
			string answer = null;
			lock (gate)
			{
				JsonArray rows = JsonNode.Parse(File.ReadAllText(rowsPath)).AsArray();
				if (action == "SetData")
				{
					string key = request.Query["key"];
					JsonObject row = rows.OfType<JsonObject>().FirstOrDefault(r => (string)r["key"] == key);
					if (row == null)
					{
						rows.Add(row = new JsonObject { ["key"] = key });
					}
					row["value"] = (string)request.Query["value"];
					File.WriteAllText(rowsPath, rows.ToJsonString(new JsonSerializerOptions { WriteIndented = true }));
					Console.WriteLine("[webapp] SetData " + key + " = " + request.Query["value"]);
					answer = "RCVD OK";
				}
				else if (action == "GetData")
				{
					Console.WriteLine("[webapp] GetData: " + rows.Count + " rows");
					answer = rows.ToJsonString();
				}
			}

			if (answer == null)
			{
				context.Response.StatusCode = 400;
				return;
			}
			await context.Response.WriteAsync(answer);
		});

		app.StartAsync().Wait();
		return app;
	}

	public static void Main()
	{
		string port = Environment.GetEnvironmentVariable("GSFU_PORT") ?? "8844";
		WebApplication app = Start(int.Parse(port), Path.Combine(AppContext.BaseDirectory, "rows.json"));
		Console.WriteLine("Web services stand-in listening on " + app.Urls.First());
		app.WaitForShutdownAsync().Wait();
	}
}
