// Stand-in for the game engine's WWW web request: the engine can't be had here. Makes a real HTTP GET (or
// reads a file:// address); asking whether it is done waits for the answer, so a run takes the same frames
// each time.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient();

		readonly Task<byte[]> request;
		string m_error;

		public WWW(string url)
		{
			this.url = url;
			request = url.StartsWith("file://", StringComparison.OrdinalIgnoreCase)
				? Task.Run(() => File.ReadAllBytes(new Uri(url).LocalPath))
				: Fetch(url);
		}

		async Task<byte[]> Fetch(string address)
		{
			HttpResponseMessage response = await client.GetAsync(address).ConfigureAwait(false);
			if (!response.IsSuccessStatusCode) m_error = (int)response.StatusCode + " " + response.ReasonPhrase;
			return await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
		}

		public string url { get; }

		public bool isDone
		{
			get
			{
				try { request.Wait(); }
				catch (AggregateException e) { m_error = e.InnerException.Message; }
				return true;
			}
		}

		public string error => isDone ? m_error : null;

		public byte[] bytes => isDone && request.IsCompletedSuccessfully ? request.Result : new byte[0];

		public string text => new UTF8Encoding(false).GetString(bytes);

		// Nothing is decoded: the texture takes the image's size from a PNG header.
		public Texture2D texture
		{
			get
			{
				byte[] b = bytes;
				bool png = b.Length >= 24 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G';
				int w = png ? (b[16] << 24) | (b[17] << 16) | (b[18] << 8) | b[19] : 8;
				int h = png ? (b[20] << 24) | (b[21] << 16) | (b[22] << 8) | b[23] : 8;
				return new Texture2D(w, h, TextureFormat.RGB24, false);
			}
		}

		public void Dispose() { }
	}
}
