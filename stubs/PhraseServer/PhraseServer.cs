// Stand-in for the game's phrase server: serves the packs of packs.json with their icons, and keeps
// and prints the phrases suggested and the ratings sent.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;

public static class PhraseServer
{
    public static readonly List<string> submissions = new List<string>();
    public static readonly List<string> ratings = new List<string>();

    public static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 8085;
        Start(port);
        Console.WriteLine("phrase server on http://localhost:" + port + "/");
        Thread.Sleep(Timeout.Infinite);
    }

    public static HttpListener Start(int port)
    {
        submissions.Clear();
        ratings.Clear();
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add("http://localhost:" + port + "/");
        listener.Start();
        new Thread(() =>
        {
            while (listener.IsListening)
            {
                try { Answer(listener.GetContext()); }
                catch (Exception) { }
            }
        }) { IsBackground = true }.Start();
        return listener;
    }

    static string DataFile(string name) => Path.Combine(AppContext.BaseDirectory, name);

    static JsonArray Packs() => (JsonArray)JsonNode.Parse(File.ReadAllText(DataFile("packs.json")));

    static void Answer(HttpListenerContext context)
    {
        HttpListenerRequest request = context.Request;
        string path = request.Url.AbsolutePath;
        string body = new StreamReader(request.InputStream).ReadToEnd();
        byte[] reply;
        string type = "application/json";
        bool success = false;
        if (request.HttpMethod == "GET" && path.StartsWith("/icons/") && File.Exists(DataFile("icons/" + Path.GetFileName(path))))
        {
            reply = File.ReadAllBytes(DataFile("icons/" + Path.GetFileName(path)));
            type = "image/png";
            success = true;
        }
        else
        {
            JsonObject answer = new JsonObject();
            if (request.HttpMethod == "GET" && path == "/packs")
            {
                JsonArray packs = Packs();
                foreach (JsonNode pack in packs)
                    if (pack["phrasePackIcon"] != null) pack["phrasePackIcon"] = request.Url.GetLeftPart(UriPartial.Authority) + "/" + (string)pack["phrasePackIcon"];
                answer["phrasePacks"] = packs;
                success = true;
            }
            else if (request.HttpMethod == "POST" && path == "/phrases") success = Keep(submissions, "phrase", body, IsSubmission);
            else if (request.HttpMethod == "POST" && path == "/ratings") success = Keep(ratings, "ratings", body, AreRatings);
            answer["success"] = success;
            reply = Encoding.UTF8.GetBytes(answer.ToJsonString());
        }
        context.Response.StatusCode = success ? 200 : 400;
        context.Response.ContentType = type;
        context.Response.OutputStream.Write(reply);
        context.Response.Close();
    }

    static bool Keep(List<string> kept, string what, string body, Func<JsonNode, bool> valid)
    {
        try
        {
            if (!valid(JsonNode.Parse(body))) return false;
        }
        catch (Exception)
        {
            return false;
        }
        lock (kept) kept.Add(body);
        Console.WriteLine(what + ": " + body);
        return true;
    }

    // Email, name and phrase are all there.
    static bool IsSubmission(JsonNode phrase) =>
        new[] { "emailAddress", "customerName", "phraseText" }.All(key => !string.IsNullOrWhiteSpace((string)phrase[key]));

    // Every id is a phrase of the packs and every rating is 0 to 5.
    static bool AreRatings(JsonNode rates)
    {
        HashSet<int> ids = Packs().SelectMany(pack => pack["phraseList"].AsArray()).Select(phrase => (int)phrase["phraseID"]).ToHashSet();
        return rates.AsArray().All(rate => ids.Contains((int)rate["id"]) && (int)rate["rating"] >= 0 && (int)rate["rating"] <= 5);
    }
}
