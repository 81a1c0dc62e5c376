// Stand-in for Unity's WWW: a real HTTP POST in the background. The game's hosts aren't reachable, so the
// environment variable WWW_PROXY, read for each request, may name an HTTP proxy on this machine.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> campos = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value)
		{
			campos.Add(new KeyValuePair<string, string>(fieldName, value));
		}
	}

	public class WWW
	{
		private volatile bool pronto;

		public string error;
		public byte[] bytes;

		public bool isDone { get { return pronto; } }

		public WWW(string url, WWWForm form)
		{
			string proxy = Environment.GetEnvironmentVariable("WWW_PROXY");
			HttpClientHandler handler = new HttpClientHandler();
			handler.UseProxy = !string.IsNullOrEmpty(proxy);
			if (handler.UseProxy)
				handler.Proxy = new WebProxy(proxy);
			Task.Run(async () =>
			{
				try
				{
					using (HttpClient cliente = new HttpClient(handler))
					using (HttpResponseMessage resposta = await cliente.PostAsync(url, new FormUrlEncodedContent(form.campos)))
					{
						bytes = await resposta.Content.ReadAsByteArrayAsync();
						if (!resposta.IsSuccessStatusCode)
							error = (int)resposta.StatusCode + " " + resposta.ReasonPhrase;
					}
				}
				catch (Exception e)
				{
					error = e.Message;
				}
				pronto = true;
			});
		}

		// Escapes as a form value is escaped.
		public static string EscapeURL(string s)
		{
			return WebUtility.UrlEncode(s);
		}
	}
}
