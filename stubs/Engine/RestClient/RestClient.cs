// Stand-in for RestClient for Unity's Proyecto26.RestClient: real HTTP over System.Net.Http; callbacks run on the engine's frame loop.
using System;
using System.Collections.Concurrent;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;

namespace Proyecto26
{
    public static class RestClient
    {
        private static readonly HttpClient s_Http = new HttpClient { Timeout = System.Threading.Timeout.InfiniteTimeSpan };
        private static readonly ConcurrentQueue<Action> s_Answers = new ConcurrentQueue<Action>();
        /// <summary>
        /// Counts EngineLoop.Reset calls: answers to requests made before one are dropped.
        /// </summary>
        private static int s_Generation;

        /// <summary>
        /// Called by EngineLoop.Reset.
        /// </summary>
        internal static void ResetAll()
        {
            s_Generation++;
        }

        public static void Get(RequestHelper options, Action<RequestException, ResponseHelper> callback)
        {
            options.Method = "GET";
            Request(options, callback);
        }

        public static void Post(RequestHelper options, Action<RequestException, ResponseHelper> callback)
        {
            options.Method = "POST";
            Request(options, callback);
        }

        /// <summary>
        /// Sends in the background, trying again up to options.Retries times; the callback gets
        /// (null, answer) for a 2xx answer, else (error, answer or null), during a later frame.
        /// </summary>
        public static void Request(RequestHelper options, Action<RequestException, ResponseHelper> callback)
        {
            // Subscribing anew keeps exactly one subscription, also after EngineLoop.Reset.
            EngineLoop.onFrame -= Deliver;
            EngineLoop.onFrame += Deliver;
            int generation = s_Generation;
            Task.Run(async () =>
            {
                var result = await Send(options);
                s_Answers.Enqueue(() =>
                {
                    if (generation == s_Generation)
                    {
                        callback(result.Item1, result.Item2);
                    }
                });
            });
        }

        private static async Task<Tuple<RequestException, ResponseHelper>> Send(RequestHelper options)
        {
            for (int attempt = 0; ; attempt++)
            {
                RequestException error;
                ResponseHelper response = null;
                var limit = options.Timeout.HasValue ? TimeSpan.FromSeconds(options.Timeout.Value) : System.Threading.Timeout.InfiniteTimeSpan;
                using (var cts = new CancellationTokenSource(limit))
                {
                    try
                    {
                        using (var message = CreateMessage(options))
                        using (var answer = await s_Http.SendAsync(message, cts.Token))
                        {
                            response = new ResponseHelper((long)answer.StatusCode, await answer.Content.ReadAsStringAsync(cts.Token));
                            if (answer.IsSuccessStatusCode)
                            {
                                return Tuple.Create<RequestException, ResponseHelper>(null, response);
                            }
                            error = new RequestException("HTTP/1.1 " + response.StatusCode + " " + answer.ReasonPhrase, true, false, response.StatusCode, response.Text);
                        }
                    }
                    catch (Exception e)
                    {
                        error = new RequestException(cts.IsCancellationRequested ? "Request timeout" : e.Message, false, true, 0, null);
                    }
                }
                if (attempt >= options.Retries)
                {
                    return Tuple.Create(error, response);
                }
                await Task.Delay(TimeSpan.FromSeconds(options.RetrySecondsDelay));
            }
        }

        private static HttpRequestMessage CreateMessage(RequestHelper options)
        {
            var message = new HttpRequestMessage(new HttpMethod(options.Method ?? "GET"), options.Uri);
            if (options.BodyString != null)
            {
                message.Content = new StringContent(options.BodyString, Encoding.UTF8, options.ContentType ?? "application/json");
            }
            if (options.Headers != null)
            {
                foreach (var header in options.Headers)
                {
                    // Content headers (Content-Encoding) do not go on a request without a body.
                    message.Headers.TryAddWithoutValidation(header.Key, header.Value);
                }
            }
            return message;
        }

        private static void Deliver()
        {
            Action answer;
            while (s_Answers.TryDequeue(out answer))
            {
                try
                {
                    answer();
                }
                catch (Exception e)
                {
                    // As in Unity, a failing callback is logged and the frame goes on.
                    Debug.LogError(e.ToString());
                }
            }
        }
    }
}
