using System.Net;
using System.Text.RegularExpressions;

namespace Tests;

/// <summary>Drives the site as a browser drives a Web Forms page: cookies, hidden fields, postbacks.</summary>
public class Browser : IDisposable
{
    public static readonly string BaseUrl = Environment.GetEnvironmentVariable("EMS_BASE_URL") ?? "http://127.0.0.1:8080";
    const RegexOptions O = RegexOptions.IgnoreCase | RegexOptions.Singleline;
    readonly HttpClient http = new(new HttpClientHandler { CookieContainer = new CookieContainer() })
        { BaseAddress = new Uri(BaseUrl), Timeout = TimeSpan.FromMinutes(5) };

    public string Html { get; private set; } = "";
    public Uri Url { get; private set; }
    public HttpStatusCode Status { get; private set; }

    public string Get(string path) => Send(new HttpRequestMessage(HttpMethod.Get, path));

    /// <summary>Clicks the submit button <paramref name="button"/> (name or id); a field set to null is not posted (unchecks a box).</summary>
    public string Post(string button, params (string Name, string Value)[] fields) => Submit(button, null, fields);

    /// <summary>Follows a __doPostBack link (its target, e.g. gvList$ctl02$lnkUpdate).</summary>
    public string PostBack(string eventTarget, params (string Name, string Value)[] fields) =>
        Submit(null, null, [("__EVENTTARGET", eventTarget), .. fields]);

    /// <summary>Clicks <paramref name="button"/> with a file in the file input <paramref name="fieldName"/>, as multipart.</summary>
    public string Upload(string button, string fieldName, string fileName, byte[] bytes, params (string Name, string Value)[] fields) =>
        Submit(button, [(fieldName, fileName, bytes)], fields);

    /// <summary>Clicks <paramref name="button"/> with a file in each of several file inputs, as multipart.</summary>
    public string Upload(string button, (string Field, string Name, byte[] Bytes)[] files, params (string Name, string Value)[] fields) =>
        Submit(button, files, fields);

    string Submit(string button, (string Field, string Name, byte[] Bytes)[] files, (string Name, string Value)[] fields)
    {
        var form = Fields();
        form["__EVENTTARGET"] = form["__EVENTARGUMENT"] = "";
        foreach (var (n, v) in fields)
            if (v == null) form.Remove(NameOf(n)); else form[NameOf(n)] = v;
        if (button != null)
        {
            var name = NameOf(button);
            var tag = Regex.Match(Html, $"<input[^>]*name=\"{Regex.Escape(name)}\"[^>]*>", O).Value;
            if (Attrs(tag).GetValueOrDefault("type") == "image") { form[name + ".x"] = "1"; form[name + ".y"] = "1"; }
            else form[name] = Attrs(tag).GetValueOrDefault("value", "");
        }
        var action = WebUtility.HtmlDecode(Regex.Match(Html, "<form[^>]*action=\"([^\"]*)\"", O).Groups[1].Value);
        var req = new HttpRequestMessage(HttpMethod.Post, new Uri(Url, action));
        if (files != null)
        {
            var mp = new MultipartFormDataContent();
            foreach (var (k, v) in form) mp.Add(new StringContent(v), k);
            foreach (var f in files) mp.Add(new ByteArrayContent(f.Bytes), NameOf(f.Field), f.Name);
            req.Content = mp;
        }
        else req.Content = new FormUrlEncodedContent(form);
        return Send(req);
    }

    string Send(HttpRequestMessage req)
    {
        using var res = http.Send(req);
        Status = res.StatusCode;
        Url = res.RequestMessage.RequestUri;
        Html = res.Content.ReadAsStringAsync().Result;
        if (!res.IsSuccessStatusCode) throw new HttpRequestException($"{(int)Status} {Url}\n{Clean(Html)}");
        return Html;
    }

    /// <summary>The fields the current page's form would post: hidden and text inputs, checked boxes, selected options, textareas.</summary>
    public Dictionary<string, string> Fields()
    {
        var d = new Dictionary<string, string>();
        foreach (Match m in Regex.Matches(Html, "<input\\b[^>]*>", O))
        {
            var a = Attrs(m.Value);
            var type = a.GetValueOrDefault("type", "text").ToLowerInvariant();
            if (!a.TryGetValue("name", out var name) || a.ContainsKey("disabled") ||
                type is "submit" or "button" or "image" or "reset" or "file" ||
                type is "checkbox" or "radio" && !a.ContainsKey("checked")) continue;
            d[name] = a.GetValueOrDefault("value", type is "checkbox" or "radio" ? "on" : "");
        }
        foreach (Match m in Regex.Matches(Html, "<textarea\\b([^>]*)>(.*?)</textarea>", O))
            if (Attrs(m.Groups[1].Value).TryGetValue("name", out var name)) d[name] = WebUtility.HtmlDecode(m.Groups[2].Value);
        foreach (Match m in Regex.Matches(Html, "<select\\b([^>]*)>(.*?)</select>", O))
        {
            var a = Attrs(m.Groups[1].Value);
            var options = Regex.Matches(m.Groups[2].Value, "<option\\b([^>]*)>(.*?)</option>", O).Select(o => Attrs(o.Groups[1].Value)).ToList();
            var opt = options.FirstOrDefault(o => o.ContainsKey("selected")) ?? options.FirstOrDefault();
            if (a.TryGetValue("name", out var name) && !a.ContainsKey("disabled") && opt != null) d[name] = opt.GetValueOrDefault("value", "");
        }
        return d;
    }

    /// <summary>A form field's value by name, id, or control id (the name's last $ part); null when absent or unchecked.</summary>
    public string Value(string nameOrId) => Fields().GetValueOrDefault(NameOf(nameOrId));

    /// <summary>The __doPostBack targets on the page that contain <paramref name="part"/>.</summary>
    public List<string> PostBackTargets(string part) =>
        Regex.Matches(WebUtility.HtmlDecode(Html), "__doPostBack\\('([^']*)'", O).Select(m => m.Groups[1].Value)
            .Where(t => t.Contains(part)).Distinct().ToList();

    /// <summary>The text of the element with this id (tags stripped, decoded, spaces collapsed); null when absent.</summary>
    public string Text(string id) => Inner(id) is { } s ? Clean(s) : null;

    /// <summary>The rows (header row included) of the table with this id, as cell texts.</summary>
    public List<List<string>> Rows(string id) =>
        Regex.Matches(Inner(id) ?? "", "<tr\\b[^>]*>(.*?)</tr>", O).Select(r =>
            Regex.Matches(r.Groups[1].Value, "<t([dh])\\b[^>]*>(.*?)</t\\1>", O).Select(c => Clean(c.Groups[2].Value)).ToList()).ToList();

    string Inner(string id)
    {
        var m = Regex.Match(Html, $"<(\\w+)\\b[^>]*\\bid=\"{Regex.Escape(id)}\"[^>]*>", O);
        if (!m.Success) return null;
        int depth = 1, start = m.Index + m.Length;
        for (var t = new Regex($"<(/?){m.Groups[1].Value}\\b[^>]*>", O).Match(Html, start); t.Success; t = t.NextMatch())
            if ((depth += t.Groups[1].Value == "/" ? -1 : t.Value.EndsWith("/>") ? 0 : 1) == 0) return Html[start..t.Index];
        return Html[start..];
    }

    string NameOf(string key)
    {
        var fields = Fields();
        if (fields.ContainsKey(key)) return key;
        var byId = Regex.Match(Html, $"<\\w+[^>]*name=\"([^\"]+)\"[^>]*\\bid=\"{Regex.Escape(key)}\"", O);
        if (byId.Success) return byId.Groups[1].Value;
        var bySuffix = fields.Keys.Where(k => k.EndsWith("$" + key)).ToList();
        return bySuffix.Count == 1 ? bySuffix[0] : key;
    }

    static Dictionary<string, string> Attrs(string tag) =>
        Regex.Matches(tag, "([\\w:-]+)(?:\\s*=\\s*(?:\"([^\"]*)\"|'([^']*)'))?", O)
            .GroupBy(m => m.Groups[1].Value.ToLowerInvariant())
            .ToDictionary(g => g.Key, g => WebUtility.HtmlDecode(g.First().Groups[2].Value + g.First().Groups[3].Value));

    static string Clean(string html) =>
        Regex.Replace(WebUtility.HtmlDecode(Regex.Replace(Regex.Replace(html, "<br\\s*/?>", " ", O), "<[^>]*>", "")), "\\s+", " ").Trim();

    public void Dispose() => http.Dispose();
}
