// Stand-in for the Unity 4 engine's WWW, Caching and AssetBundle, and the yield instructions.
// WWW sends real HTTP through HttpClient; when the setting GAME_SERVER_PROXY is set (for example
// http://127.0.0.1:8080) every request, http or https, goes to it as to a proxy, so the stand-in
// game server sees the full URL. A request completes before the constructor returns.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal string methodName;
		internal IEnumerator routine;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object waitFor;
		internal float resumeTime;
		internal bool done;
	}

	public class WWW : IDisposable
	{
		internal static readonly CookieContainer cookies = new CookieContainer();
		private static HttpClient client;
		private static string clientProxy;

		private readonly string _url;
		private byte[] _bytes = new byte[0];
		private string _error;
		private AssetBundle _assetBundle;
		private int doneFrame;

		public WWW(string url) : this(url, null, (Hashtable)null)
		{
		}

		public WWW(string url, byte[] postData) : this(url, postData, (Hashtable)null)
		{
		}

		public WWW(string url, byte[] postData, Hashtable headers)
		{
			_url = url;
			send(postData, headers);
		}

		private static HttpClient http()
		{
			string proxy = Environment.GetEnvironmentVariable("GAME_SERVER_PROXY");
			if (client == null || clientProxy != proxy) {
				HttpClientHandler handler = new HttpClientHandler();
				handler.CookieContainer = cookies;
				handler.UseCookies = true;
				if (!string.IsNullOrEmpty(proxy)) {
					handler.Proxy = new WebProxy(proxy);
					handler.UseProxy = true;
				}
				client = new HttpClient(handler);
				client.Timeout = TimeSpan.FromSeconds(20);
				clientProxy = proxy;
			}
			return client;
		}

		// The address a request really goes to: through the proxy setting, https is sent as http.
		internal static string route(string url)
		{
			if (!string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GAME_SERVER_PROXY")) && url.StartsWith("https://", StringComparison.OrdinalIgnoreCase)) {
				return "http://" + url.Substring(8);
			}
			return url;
		}

		private void send(byte[] postData, Hashtable headers)
		{
			try {
				HttpRequestMessage request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, route(_url));
				if (postData != null) {
					request.Content = new ByteArrayContent(postData);
					request.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
				}
				if (headers != null) {
					foreach (DictionaryEntry h in headers) {
						string key = h.Key.ToString();
						if (request.Content != null && key.StartsWith("Content-", StringComparison.OrdinalIgnoreCase)) {
							request.Content.Headers.Remove(key);
							request.Content.Headers.TryAddWithoutValidation(key, h.Value.ToString());
						} else {
							request.Headers.TryAddWithoutValidation(key, h.Value.ToString());
						}
					}
				}
				HttpResponseMessage response = http().Send(request);
				_bytes = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
				if (!response.IsSuccessStatusCode) _error = (int)response.StatusCode + " " + response.ReasonPhrase;
			} catch (Exception e) {
				_error = e is System.Threading.Tasks.TaskCanceledException ? "timeout" : e.GetBaseException().Message;
			}
		}

		public bool isDone { get { return Time.frameCount >= doneFrame; } }
		public string error { get { return _error; } }
		public string text { get { return Encoding.UTF8.GetString(_bytes); } }

		public AssetBundle assetBundle
		{
			get {
				if (_assetBundle == null && _error == null) _assetBundle = new AssetBundle(_url, _bytes);
				return _assetBundle;
			}
		}

		public void Dispose()
		{
		}

		public static string EscapeURL(string s)
		{
			return System.Web.HttpUtility.UrlEncode(s);
		}

		// Gives the cached copy of this url and version, else downloads and keeps it; either is
		// done from the next frame on.
		public static WWW LoadFromCacheOrDownload(string url, int version)
		{
			string file = Caching.fileFor(url, version);
			WWW www;
			if (File.Exists(file)) {
				www = new WWW(url, File.ReadAllBytes(file), (Hashtable)null, true);
			} else {
				www = new WWW(url);
				if (www._error == null) {
					Directory.CreateDirectory(Path.GetDirectoryName(file));
					File.WriteAllBytes(file, www._bytes);
				}
			}
			www.doneFrame = Time.frameCount + 1;
			return www;
		}

		private WWW(string url, byte[] cachedBytes, Hashtable unused, bool fromCache)
		{
			_url = url;
			_bytes = cachedBytes;
		}
	}

	public static class Caching
	{
		internal static string folder
		{
			get { return Path.Combine(Player.persistentDataPath, "Caching"); }
		}

		internal static string fileFor(string url, int version)
		{
			byte[] hash = System.Security.Cryptography.SHA1.HashData(Encoding.UTF8.GetBytes(url));
			return Path.Combine(folder, Convert.ToHexString(hash).ToLowerInvariant() + "_" + version);
		}

		public static bool ready
		{
			get { return true; }
		}

		public static long maximumAvailableDiskSpace
		{
			get { return 4L * 1024 * 1024 * 1024; }
		}

		public static long spaceOccupied
		{
			get {
				long n = 0;
				if (Directory.Exists(folder)) foreach (string f in Directory.GetFiles(folder)) n += new FileInfo(f).Length;
				return n;
			}
		}

		public static long spaceFree
		{
			get { return maximumAvailableDiskSpace - spaceOccupied; }
		}

		public static bool IsVersionCached(string url, int version)
		{
			return File.Exists(fileFor(url, version));
		}

		// As Unity, it cleans nothing and fails while a bundle is still loaded.
		public static bool CleanCache()
		{
			if (AssetBundle.loaded > 0) return false;
			if (Directory.Exists(folder)) Directory.Delete(folder, true);
			return true;
		}
	}

	// A bundle's assets are blank ones of the asked type, named as asked.
	public class AssetBundle : Object
	{
		internal readonly byte[] data;
		private bool unloaded;
		// Bundles loaded and not yet unloaded.
		internal static int loaded;

		internal AssetBundle(string url, byte[] data)
		{
			name = Path.GetFileName(url);
			this.data = data;
			loaded++;
		}

		public Object Load(string name, Type type)
		{
			if (unloaded) return null;
			Object asset = Player.blankAsset(type, name);
			return asset;
		}

		public void Unload(bool unloadAllLoadedObjects)
		{
			if (!unloaded) loaded--;
			unloaded = true;
		}
	}
}
