// Stand-in for Unity's WWW and WWWForm: real HTTP, a GET or the form's POST. With the WWW_HOST
// setting (for example http://127.0.0.1:8099) every request goes to that host, its path and query
// kept; unset, the game's named hosts can't be reached and the request ends in an error.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW
	{
		private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		private readonly Task request;
		public readonly string url;
		private string textField = string.Empty;
		private byte[] bytesField = new byte[0];
		private string errorField;

		public WWW(string url) : this(url, null)
		{
		}

		public WWW(string url, WWWForm form)
		{
			this.url = url;
			string host = Environment.GetEnvironmentVariable("WWW_HOST");
			if (!string.IsNullOrEmpty(host)) {
				url = host.TrimEnd('/') + new Uri(url).PathAndQuery;
			}
			request = Fetch(url, form);
		}

		private async Task Fetch(string address, WWWForm form)
		{
			try {
				HttpResponseMessage response = form == null
					? await client.GetAsync(address)
					: await client.PostAsync(address, new FormUrlEncodedContent(form.fields));
				bytesField = await response.Content.ReadAsByteArrayAsync();
				textField = System.Text.Encoding.UTF8.GetString(bytesField);
				if (!response.IsSuccessStatusCode) {
					errorField = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			} catch (Exception e) {
				errorField = e.InnerException != null ? e.InnerException.Message : e.Message;
			}
		}

		internal void Wait()
		{
			request.Wait(TimeSpan.FromSeconds(15));
		}

		public bool isDone {
			get { return request.IsCompleted; }
		}

		public string error {
			get { return isDone ? errorField : null; }
		}

		public string text {
			get { return isDone ? textField : string.Empty; }
		}

		public byte[] bytes {
			get { return isDone ? bytesField : new byte[0]; }
		}

		/// <summary>Takes the PNG's size from its header; nothing is drawn, so the pixels aren't decoded.</summary>
		public void LoadImageIntoTexture(Texture2D texture)
		{
			byte[] png = bytes;
			if (png.Length >= 24 && png[1] == 'P' && png[2] == 'N' && png[3] == 'G') {
				texture.width = (png[16] << 24) | (png[17] << 16) | (png[18] << 8) | png[19];
				texture.height = (png[20] << 24) | (png[21] << 16) | (png[22] << 8) | png[23];
			}
		}
	}

	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value)
		{
			fields.Add(new KeyValuePair<string, string>(fieldName, value));
		}

		public void AddField(string fieldName, int value)
		{
			AddField(fieldName, value.ToString());
		}
	}
}
