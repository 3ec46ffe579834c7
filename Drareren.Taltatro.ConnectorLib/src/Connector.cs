/*
 * Sends SMS messages to an HTTP gateway and asks for their status, blocking until each reply
 * arrives. Init must run first: it reads the gateway's base address from the environment and keeps
 * the token and sender id that later requests carry. SendSms and GetSMSStatus each build an
 * anonymous request object and hand it to CallApi, which serializes it, posts it through PostJson
 * to the base address plus a relative path, and deserializes the reply. Any failure (the web call,
 * an error text from the gateway or unreadable JSON) is written into the caller's result object,
 * and the returned data is then null.
 */
using Drareren.Taltatro.ConnectorLib.Models;
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Text;

namespace Drareren.Taltatro.ConnectorLib
{
    /// <summary>
    /// Talks over HTTP to the SMS gateway whose base address is in the environment variable
    /// TALTATRO_API_URL.
    /// </summary>
    public class Connector
    {
        public const string API_URL_VARIABLE = "TALTATRO_API_URL";

        /// <summary>
        /// Static, so every Connector shares one client and its connections; the base address is
        /// given with each request, not set on the client.
        /// </summary>
        static readonly HttpClient httpClient = new HttpClient();

        string apiUrl;
        string apiToken;
        string senderId;

        public OP_RESULT_BASE Init(string apitoken, string senderid)
        {
            var res = new OP_RESULT_BASE();

            // Read again on each Init, so a changed variable takes effect only at the next Init.
            apiUrl = Environment.GetEnvironmentVariable(API_URL_VARIABLE);
            if (string.IsNullOrEmpty(apiUrl))
            {
                res.ErrorCode = SMS_SERVICE_ERROR_CODES.ERROR_LIBRARY_INIT_NOK;
                res.ErrorMessage = $"The environment variable {API_URL_VARIABLE} is not set";
                return res;
            }

            apiToken = apitoken;
            senderId = senderid;
            return res;
        }

        public OP_RESULT SendSms(HttpApiJSMSParts[] messages, int price_category = 0)
        {
            var res = new OP_RESULT();
            res.SubmitInfo = CallApi<SubmissionInfo[]>("SendSms", new
            {
                apitoken = apiToken,
                senderid = senderId,
                price_category,
                messages
            }, res);
            return res;
        }

        public OP_RESULT_SMSSTAT GetSMSStatus(uint[] sms_ids)
        {
            var res = new OP_RESULT_SMSSTAT();
            res.StatusInfo = CallApi<SmsStatusInfo[]>("GetSMSStatus", new
            {
                apitoken = apiToken,
                sms_ids
            }, res);
            return res;
        }

        /// <summary>
        /// Posts the request to the gateway and reads its reply into T. On failure sets the
        /// ErrorCode and ErrorMessage of opResult and returns null.
        /// </summary>
        T CallApi<T>(string path, object request, OP_RESULT_BASE opResult) where T : class
        {
            var web = PostJson(path, JsonConvert.SerializeObject(request));
            if (!web.Success)
            {
                opResult.ErrorCode = web.ErrorCode;
                opResult.ErrorMessage = web.ErrorMessage;
                return null;
            }

            // The gateway reports its own errors as plain text such as Error: 18 - Insufficient
            // balance, so this check runs before any JSON parsing.
            var apiError = new HTTPApiErrorResult(web.WebResultStr);
            if (apiError.HasError)
            {
                // The gateway's number is cast unchanged into the enum.
                opResult.ErrorCode = (SMS_SERVICE_ERROR_CODES)apiError.ErrorCode;
                opResult.ErrorMessage = apiError.ErrorMessage;
                return null;
            }

            try
            {
                return JsonConvert.DeserializeObject<T>(web.WebResultStr);
            }
            catch (JsonException ex)
            {
                opResult.ErrorCode = SMS_SERVICE_ERROR_CODES.ERROR_DESERIALIZING_JSON;
                opResult.ErrorMessage = ex.Message;
                return null;
            }
        }

        TAsyncWebResult PostJson(string path, string json)
        {
            var web = new TAsyncWebResult();
            try
            {
                var content = new StringContent(json, Encoding.UTF8, "application/json");
                using (var response = httpClient.PostAsync(new Uri(new Uri(apiUrl), path), content).GetAwaiter().GetResult())
                {
                    if (!response.IsSuccessStatusCode)
                    {
                        web.ErrorCode = SMS_SERVICE_ERROR_CODES.ERROR_HTTP_RESPONSE;
                        web.ErrorMessage = $"HTTP status {(int)response.StatusCode} {response.ReasonPhrase}";
                        return web;
                    }

                    var body = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                    web.WebResultStr = Encoding.UTF8.GetString(body);
                }
            }
            catch (Exception ex)
            {
                web.ErrorCode = SMS_SERVICE_ERROR_CODES.ERROR_MAKING_WEB_REQUEST;
                web.ErrorMessage = ex.Message;
                return web;
            }

            // A success status with an empty body still counts as a failure.
            if (string.IsNullOrEmpty(web.WebResultStr))
            {
                web.ErrorCode = SMS_SERVICE_ERROR_CODES.ERROR_EMPTY_WEB_RESPONSE;
                web.ErrorMessage = "The gateway sent an empty response";
                return web;
            }

            web.Success = true;
            return web;
        }
    }
}
