// Unity engine stand-in: a web request over HttpClient (GET, or POST with a body) that also reads
// file:// URLs. Hosts are reached through the http_proxy setting when it is set.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed class WWW : IDisposable
	{
		static readonly Dictionary<string, HttpClient> clients = new Dictionary<string, HttpClient>();
		readonly Task task;
		byte[] data;
		string failure;

		public WWW(string url) : this(url, null)
		{
		}

		public WWW(string url, byte[] postData)
		{
			if (url.StartsWith("file://"))
			{
				try
				{
					data = File.ReadAllBytes(new Uri(url).LocalPath);
				}
				catch (Exception e)
				{
					failure = e.Message;
				}
				return;
			}
			task = Send(url, postData);
		}

		async Task Send(string url, byte[] postData)
		{
			try
			{
				var response = postData == null
					? await Client().GetAsync(url)
					: await Client().PostAsync(url, new ByteArrayContent(postData));
				data = await response.Content.ReadAsByteArrayAsync();
				if (!response.IsSuccessStatusCode)
				{
					failure = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				failure = e.Message;
			}
		}

		static HttpClient Client()
		{
			var proxy = Environment.GetEnvironmentVariable("http_proxy") ?? "";
			lock (clients)
			{
				HttpClient client;
				if (!clients.TryGetValue(proxy, out client))
				{
					var handler = new HttpClientHandler { UseProxy = proxy != "", Proxy = proxy != "" ? new WebProxy(proxy) : null };
					clients[proxy] = client = new HttpClient(handler);
				}
				return client;
			}
		}

		public bool isDone
		{
			get { return task == null || task.IsCompleted; }
		}

		public string error
		{
			get { return isDone ? failure : null; }
		}

		public byte[] bytes
		{
			get { return isDone ? data : null; }
		}

		public string text
		{
			get { return bytes == null ? null : Encoding.UTF8.GetString(bytes); }
		}

		public Texture2D texture
		{
			get { return Texture2D.FromImage(bytes); }
		}

		public static string EscapeURL(string s)
		{
			return WebUtility.UrlEncode(s);
		}

		/// <summary>
		/// Only drops the data here and the request keeps running, whereas Unity's Dispose aborts a
		/// download in progress.
		/// </summary>
		public void Dispose()
		{
			data = null;
		}
	}
}
