// Stand-in for the engine's WWW download (UnityEngine): HTTP to this machine only. With the
// setting STORE_URL (say http://127.0.0.1:8085) every request for another host goes to that
// address with the same path and query: the store server of stubs/StoreServer answers for the app
// stores. Without it, such requests fail as they would with no network.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task<HttpResponseMessage> request;
		byte[] data = new byte[0];
		string failure;
		bool finished;

		public WWW(string url)
		{
			string target = Target(url);
			if (target == null) { failure = "Cannot resolve destination host"; finished = true; }
			else request = client.GetAsync(target);
		}

		static string Target(string url)
		{
			Uri u;
			if (!Uri.TryCreate(url, UriKind.Absolute, out u) || (u.Scheme != "http" && u.Scheme != "https")) return null;
			if (u.IsLoopback) return url;
			string store = Environment.GetEnvironmentVariable("STORE_URL");
			return string.IsNullOrEmpty(store) ? null : store.TrimEnd('/') + u.PathAndQuery;
		}

		/// <summary>Frames run in game time, so a coroutine that yields this waits for the answer.</summary>
		internal void Wait()
		{
			if (finished) return;
			finished = true;
			try
			{
				HttpResponseMessage r = request.GetAwaiter().GetResult();
				data = r.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
				if (!r.IsSuccessStatusCode) failure = (int)r.StatusCode + " " + r.ReasonPhrase;
			}
			catch (Exception e) { failure = e.GetBaseException().Message; }
		}

		public bool isDone { get { Wait(); return true; } }
		public string error { get { Wait(); return failure; } }
		public string text { get { Wait(); return System.Text.Encoding.UTF8.GetString(data); } }

		/// <summary>A PNG gives its size; anything else gives the engine's 8x8 placeholder.</summary>
		public Texture2D texture
		{
			get
			{
				Wait();
				if (data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return new Texture2D(8, 8);
				return new Texture2D(BigEndian(16), BigEndian(20));
			}
		}

		int BigEndian(int at) { return data[at] << 24 | data[at + 1] << 16 | data[at + 2] << 8 | data[at + 3]; }
	}
}
