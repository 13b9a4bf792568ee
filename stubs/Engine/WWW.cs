// Stand-in for Unity's WWW: a real HTTP GET through HttpClient in the background; isDone, error and text.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction, IDisposable
	{
		static readonly HttpClient s_Client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		readonly Task m_Task;
		volatile bool m_Done;
		string m_Error, m_Text = "";
		byte[] m_Bytes = new byte[0];

		public WWW(string url)
		{
			this.url = url;
			m_Task = Task.Run(async () =>
			{
				try
				{
					using (var response = await s_Client.GetAsync(url))
					{
						m_Bytes = await response.Content.ReadAsByteArrayAsync();
						m_Text = System.Text.Encoding.UTF8.GetString(m_Bytes);
						if (!response.IsSuccessStatusCode) m_Error = (int)response.StatusCode + " " + response.ReasonPhrase;
					}
				}
				catch (Exception e) { m_Error = e.GetBaseException().Message; }
				m_Done = true;
			});
		}

		public string url { get; }
		public bool isDone => m_Done;
		public string error => m_Done ? m_Error : null;
		public string text => m_Done ? m_Text : "";
		public byte[] bytes => m_Done ? m_Bytes : new byte[0];
		public override bool keepWaiting => !m_Done;
		/// <summary>
		/// Does nothing, where Unity's Dispose aborts a download still in progress.
		/// </summary>
		public void Dispose() { }
	}
}
