/*
 * Fetches a URL in a coroutine on the GameManager object and waits up to ten seconds. It decodes
 * the body from Base64 into UTF-8 JSON and hands the parsed object to a callback. On failure it
 * can hand over a default-constructed object and retry every ten seconds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Networking;
using System.Collections.Generic;
using System.Text;

public class HttpRequestManager : MonoBehaviour
{

	private static HttpRequestManager m_Instance;

	public static HttpRequestManager Instance
	{
		get
		{
			if (m_Instance == null)
			{
				// First access adds this component to the GameManager object, so
				// GameManager.Instance must already exist.
				m_Instance = GameManager.Instance.gameObject.AddComponent<HttpRequestManager>();
			}
			return m_Instance;
		}
	}

	public void Request<T>(string URL, System.Action<T> FinishCallBack = null, bool FailedDefaultInit = true, bool FailedRequest = true)
	{
		StartCoroutine(RequestCoroutine(URL, FinishCallBack, FailedDefaultInit, FailedRequest));
	}

	/// <summary>
	/// 發送請求
	/// </summary>
	/// <param name="url"></param>
	/// <param name="finishCallBack"></param>
	/// <param name="FailedDefaultInit"></param>
	/// <param name="FailedRequest"></param>
	/// <returns></returns>
	IEnumerator RequestCoroutine<T>(string url, System.Action<T> finishCallBack, bool FailedDefaultInit, bool FailedRequest)
	{
		float timer = 0;
		string error = string.Empty;
		var request = new WWW(url);
		while (true)
		{
			error = request.error;
			// Time.deltaTime is scaled game time, so the limit grows when Time.timeScale drops
			// below 1; at timeScale 0 the limit is never reached.
			timer += Time.deltaTime;
			if (request.isDone || !string.IsNullOrEmpty(error))
			{
				break;
			}
			if (timer > 10)
			{
				error = "OverTime!";
				break;
			}
			yield return 0;
		}

		if (request.isDone && string.IsNullOrEmpty(error))
		{
			// FromBase64String throws on a body that is not Base64.
			byte[] bytes = System.Convert.FromBase64String(request.text);
			var json = Encoding.UTF8.GetString(bytes);
			Debug.Log(string.Format("Receive:{0}", json));
			var reponseInfo = JsonUtility.FromJson<T>(json);
			if (finishCallBack != null)
			{
				finishCallBack(reponseInfo);
			}
		}
		else
		{
			Debug.LogError("Request Server Failled : " + error);
			if (FailedDefaultInit)
			{
				System.Type t = typeof(T);
				// Builds T through its parameterless constructor by reflection.
				T defaultInfo = (T)t.Assembly.CreateInstance(t.FullName);
				if (finishCallBack != null)
				{
					finishCallBack(defaultInfo);
				}
			}
			if (FailedRequest)
			{
				// Tries again after the request's own time limit; the default object was given once.
				yield return new WaitForSeconds(10);
				Request<T>(url, finishCallBack, false, FailedRequest);
			}
		}
	}
}
