// A plain stand-in for the ad server: it serves the ad list file and answers the state reports.
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using System.Web;

public static class AdServer
{
    public static void Start(string _prefix, string _adListFile)
    {
        HttpListener _listener = new HttpListener();
        _listener.Prefixes.Add(_prefix);
        _listener.Start();
        Task.Run(() =>
        {
            while (true)
                Answer(_listener.GetContext(), _adListFile);
        });
    }

    private static void Answer(HttpListenerContext _context, string _adListFile)
    {
        string _path = _context.Request.Url.AbsolutePath;
        string _answer = "unknown request " + _path;
        if (_path.EndsWith("adlist.php"))
            _answer = File.ReadAllText(_adListFile);
        else if (_path.EndsWith("state_call.php") || _path.EndsWith("state_click.php"))
        {
            string _body = new StreamReader(_context.Request.InputStream).ReadToEnd();
            var _form = HttpUtility.ParseQueryString(_body);
            _answer = Path.GetFileNameWithoutExtension(_path) + " ad_pid=" + _form["ad_pid"] + " ad_type=" + _form["ad_type"] + " local=" + _form["local"];
        }
        byte[] _bytes = Encoding.UTF8.GetBytes(_answer);
        _context.Response.OutputStream.Write(_bytes, 0, _bytes.Length);
        _context.Response.Close();
    }
}
