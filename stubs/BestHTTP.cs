// Stand-in for BestHTTP (the HTTP library): a working replacement over System.Net.Http. A request
// runs in the background and its callback runs on the main thread in a later frame (Host.EndWork).
using System;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;

namespace BestHTTP
{
	public enum HTTPMethods { Get, Post }

	public enum HTTPRequestStates { Initial, Queued, Processing, Finished, Error, Aborted, ConnectionTimedOut, TimedOut }

	public delegate void OnRequestFinishedDelegate(HTTPRequest originalRequest, HTTPResponse response);

	public class HTTPResponse
	{
		public int StatusCode { get; set; }
		public byte[] Data { get; set; }
		public string DataAsText { get; set; }
		public bool IsSuccess { get { return StatusCode >= 200 && StatusCode < 300; } }
	}

	public class HTTPRequest
	{
		static readonly HttpClient client = new HttpClient { Timeout = System.Threading.Timeout.InfiniteTimeSpan };

		public Uri Uri { get; set; }
		public HTTPMethods MethodType { get; set; } = HTTPMethods.Get;
		public bool DisableCache { get; set; }
		public bool IsKeepAlive { get; set; } = true;
		public TimeSpan Timeout { get; set; } = TimeSpan.FromSeconds(60);
		public OnRequestFinishedDelegate Callback { get; set; }
		public HTTPRequestStates State { get; set; } = HTTPRequestStates.Initial;
		public HTTPResponse Response { get; set; }
		public Exception Exception { get; set; }

		public HTTPRequest(Uri uri)
		{
			Uri = uri;
		}

		/// <summary>
		/// Finished for a 2xx answer; Error for another status (Response set) or a failed
		/// connection (Response null); TimedOut when no answer came within Timeout.
		/// </summary>
		public void Send()
		{
			State = HTTPRequestStates.Processing;
			int gen = Host.BeginWork();
			Task.Run(async () =>
			{
				HTTPRequestStates state;
				HTTPResponse response = null;
				Exception error = null;
				using (var cts = Timeout > TimeSpan.Zero ? new CancellationTokenSource(Timeout) : new CancellationTokenSource())
				{
					try
					{
						using (var message = new HttpRequestMessage(MethodType == HTTPMethods.Post ? HttpMethod.Post : HttpMethod.Get, Uri))
						{
							if (DisableCache)
								message.Headers.CacheControl = new System.Net.Http.Headers.CacheControlHeaderValue { NoCache = true };
							message.Headers.ConnectionClose = !IsKeepAlive;
							using (HttpResponseMessage answer = await client.SendAsync(message, cts.Token))
							{
								byte[] data = await answer.Content.ReadAsByteArrayAsync(cts.Token);
								response = new HTTPResponse { StatusCode = (int)answer.StatusCode, Data = data, DataAsText = Encoding.UTF8.GetString(data) };
								// In BestHTTP any received response, a 404 or 500 too, ends as
								// Finished and the caller checks IsSuccess. This stub sets Error
								// for a non-2xx status, so code that tests State == Finished sees
								// only 2xx answers as successes here.
								state = response.IsSuccess ? HTTPRequestStates.Finished : HTTPRequestStates.Error;
							}
						}
					}
					catch (OperationCanceledException e) when (cts.IsCancellationRequested)
					{
						state = HTTPRequestStates.TimedOut;
						error = e;
					}
					catch (Exception e)
					{
						state = HTTPRequestStates.Error;
						error = e;
					}
				}
				Host.EndWork(gen, () =>
				{
					State = state;
					Response = response;
					Exception = error;
					if (Callback != null)
						Callback(this, response);
				});
			});
		}
	}
}
