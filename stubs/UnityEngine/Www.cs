// Part of the stand-in for the game engine: web requests over HTTP, and the form the scripts build.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	// Started at once; a request with data is a POST, else a GET.
	public class WWW
	{
		private static readonly HttpClient client = new HttpClient() { Timeout = TimeSpan.FromSeconds(5) };

		private readonly Task task;
		private byte[] body = new byte[0];
		private string failure;

		public WWW(string url) : this(url, null, null) { }

		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			this.task = Task.Run(() => Send(url, postData, headers));
		}

		private async Task Send(string url, byte[] postData, Dictionary<string, string> headers)
		{
			try
			{
				HttpRequestMessage request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
				request.Content = postData == null ? null : new ByteArrayContent(postData);
				foreach (KeyValuePair<string, string> h in headers ?? new Dictionary<string, string>())
				{
					if (request.Content != null && h.Key.Equals("Content-Type", StringComparison.OrdinalIgnoreCase))
					{
						request.Content.Headers.ContentType = MediaTypeHeaderValue.Parse(h.Value);
					}
					else
					{
						request.Headers.TryAddWithoutValidation(h.Key, h.Value);
					}
				}
				using (HttpResponseMessage response = await client.SendAsync(request).ConfigureAwait(false))
				{
					this.body = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
					this.failure = response.IsSuccessStatusCode ? null : (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				this.failure = e.Message;
			}
		}

		// Blocks until the request is over.
		internal void Wait() { this.task.Wait(); }

		/// <summary>
		/// Reading error or bytes here blocks until the request ends, whereas Unity's WWW never
		/// waits on a read and is meant to be read once the download is done.
		/// </summary>
		public string error { get { Wait(); return this.failure; } }
		public byte[] bytes { get { Wait(); return this.body; } }
		public string text { get { return Encoding.UTF8.GetString(this.bytes); } }
	}
}
