/*
 * Checks the network and payment services from inside the test host. A local HTTP listener serves
 * one Base64-wrapped JSON reply that the request manager must decode into the callback's object.
 * An unused port leaves nothing to connect to, so the failure path and its timed retry can be
 * counted in the captured console. Requests finish across frames, so both HTTP tests pump frames
 * with RunUntil instead of waiting on a task.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class ServiceTests : SceneTest
{
	/// <summary>
	/// Binding to port 0 lets the OS pick a free loopback port; the listener is stopped at once so
	/// the port can be reused or left empty.
	/// </summary>
	static int FreePort()
	{
		var l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		int port = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		return port;
	}

	static void RunUntil(Func<bool> done)
	{
		// At most 300 frames with a 10 ms sleep each, about 3 s of wall time, stopping as soon as
		// done is true; a timeout shows up as a failed assert afterwards, not a hang.
		for (int i = 0; i < 300 && !done(); i++)
		{
			EngineHost.Frame();
			System.Threading.Thread.Sleep(10);
		}
	}

	[Fact]
	public void HttpRequest_DecodesTheBase64JsonBodyIntoTheCallbacksObject()
	{
		StartGame();
		int port = FreePort();
		using (var server = new HttpListener())
		{
			server.Prefixes.Add("http://127.0.0.1:" + port + "/");
			server.Start();
			Task.Run(async () =>
			{
				var ctx = await server.GetContextAsync();
				// The JSON is Base64-encoded and that text is sent as UTF-8, which is the body the
				// request manager must decode.
				var body = Encoding.UTF8.GetBytes(Convert.ToBase64String(Encoding.UTF8.GetBytes("{\"time\":5,\"showInters\":false,\"moregame\":\"x\"}")));
				ctx.Response.OutputStream.Write(body, 0, body.Length);
				ctx.Response.Close();
			});
			var got = new List<GameManager.AdInfo>();
			HttpRequestManager.Instance.Request<GameManager.AdInfo>("http://127.0.0.1:" + port + "/ad", got.Add);
			RunUntil(() => got.Count == 1);
			Assert.Single(got);
			Assert.Equal(5, got[0].time);
			Assert.False(got[0].showInters);
			Assert.Equal("x", got[0].moregame);
		}
	}

	[Fact]
	public void HttpRequest_FailureGivesAFreshInstanceOnceAndRetriesAfterTheTimeLimit()
	{
		StartGame();
		var got = new List<GameManager.AdInfo>();
		// n occurrences of the failure line split the output into n + 1 pieces.
		int Failures() => Output.ToString().Split("Request Server Failled").Length - 1;
		HttpRequestManager.Instance.Request<GameManager.AdInfo>("http://127.0.0.1:" + FreePort() + "/ad", got.Add);
		RunUntil(() => got.Count == 1);
		Assert.Single(got);
		// On failure the callback still runs once, with a new AdInfo: showInters true and time 0,
		// unlike the values the first test serves.
		Assert.True(got[0].showInters);
		Assert.Equal(0, got[0].time);
		// Nine seconds after the first failure there is still only one; another 1.5 s passes the
		// retry limit, a second request fails, and the callback is not called again.
		EngineHost.Seconds(9);
		Assert.Equal(1, Failures());
		EngineHost.Seconds(1.5f);
		RunUntil(() => Failures() == 2);
		Assert.Equal(2, Failures());
		Assert.Single(got);
	}

	[Fact]
	public void AiBei_PaymentAnswersUnpaid()
	{
		bool? paid = null;
		string text = null;
		// The asserts follow at once, so BuyProduct must answer before it returns: false, with a
		// non-empty message.
		AiBei_IAP.BuyProduct(1, (ok, info) => { paid = ok; text = info; });
		Assert.False(paid);
		Assert.False(string.IsNullOrEmpty(text));
	}
}
