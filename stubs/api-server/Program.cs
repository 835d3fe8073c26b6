// Stand-in for the vendor's HTTP API that sync.exe calls through UrlData (Auser\apiUrl.txt holds its
// address): login, loginVerify, updateUserSetting, firebaseUpdate, firebaseDatabaseUpdate and the
// update files. Usage: mono api-server.exe PORT DATA_FOLDER (listens on http://127.0.0.1:PORT/).
// DATA_FOLDER holds accounts.json (an array of accounts, each the fields of a user.json; login takes
// email and MobileNo as password); firebaseUpdate.json and firebaseDatabaseUpdate.json get the
// posted records appended; a GET answers the file under DATA_FOLDER at that path (version.txt,
// sync.zip, syncUpdater.zip under ApplicationUpdate/exeUpdate/).
// It is the licence authority: every settings answer carries ExE = Base64("Yes") and loginVerify
// always refuses, so no answer ever says that the version is not expired.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Newtonsoft.Json.Linq;

static class Program
{
    static string data;

    static void Main(string[] args)
    {
        data = Path.GetFullPath(args[1]);
        var listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + args[0] + "/");
        listener.Start();
        Console.WriteLine("api-server on http://127.0.0.1:" + args[0] + "/, data in " + data);
        while (true)
        {
            HttpListenerContext context = listener.GetContext();
            try
            {
                Answer(context);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                context.Response.Abort();
            }
            Console.WriteLine(context.Request.HttpMethod + " " + context.Request.Url.AbsolutePath + " " + context.Response.StatusCode);
        }
    }

    static void Answer(HttpListenerContext context)
    {
        string name = context.Request.Url.AbsolutePath.Trim('/');
        if (context.Request.HttpMethod == "GET")
        {
            string file = Path.GetFullPath(Path.Combine(data, Uri.UnescapeDataString(name)));
            if (file.StartsWith(data) && File.Exists(file))
                Send(context, 200, File.ReadAllBytes(file));
            else
                Send(context, 404, "not found");
            return;
        }
        JObject body = JObject.Parse(new StreamReader(context.Request.InputStream).ReadToEnd());
        JArray accounts = JArray.Parse(File.ReadAllText(Path.Combine(data, "accounts.json")));
        JObject account = accounts.Children<JObject>().FirstOrDefault(a =>
            (string)a["email"] == (string)body["email"] && (string)a["MobileNo"] == (string)body["password"]);
        JObject answer;
        switch (name)
        {
            case "login":
                answer = account == null ? Refused("Invalid email or password") : Settings(account);
                break;
            case "loginVerify":
                answer = Refused("Login not verified");
                break;
            case "updateUserSetting":
                answer = new JObject { ["user"] = "invalid", ["update"] = "false" };
                if (account != null)
                {
                    account["firebaseConfig"] = body["firebaseConfig"];
                    File.WriteAllText(Path.Combine(data, "accounts.json"), accounts.ToString());
                    answer = new JObject { ["user"] = "valid", ["update"] = "true" };
                }
                break;
            case "firebaseUpdate":
            case "firebaseDatabaseUpdate":
                string records = Path.Combine(data, name + ".json");
                JArray list = File.Exists(records) ? JArray.Parse(File.ReadAllText(records)) : new JArray();
                body["received"] = DateTime.Now.ToString("s");
                list.Add(body);
                File.WriteAllText(records, list.ToString());
                answer = new JObject { ["updateStatus"] = "true" };
                break;
            default:
                Send(context, 404, "{\"error\":\"not found\"}");
                return;
        }
        Send(context, 200, answer.ToString());
    }

    static JObject Settings(JObject account)
    {
        JObject settings = (JObject)account.DeepClone();
        settings["user"] = "valid";
        settings["ExE"] = Convert.ToBase64String(Encoding.UTF8.GetBytes("Yes"));
        return settings;
    }

    static JObject Refused(string message) => new JObject { ["user"] = "invalid", ["message"] = message };

    static void Send(HttpListenerContext context, int status, string text) => Send(context, status, Encoding.UTF8.GetBytes(text));

    static void Send(HttpListenerContext context, int status, byte[] bytes)
    {
        context.Response.StatusCode = status;
        context.Response.ContentLength64 = bytes.Length;
        context.Response.OutputStream.Write(bytes, 0, bytes.Length);
        context.Response.Close();
    }
}
