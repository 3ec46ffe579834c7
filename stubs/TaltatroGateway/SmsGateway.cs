// Stand-in for the Taltatro SMS gateway, so that the connector can be run and tested on this
// machine. It has no phone network: it keeps the messages it accepts in memory and answers their
// status itself. The contract it plays is shared/gateway-protocol.md.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace TaltatroGateway
{
    public class SmsGateway : IDisposable
    {
        record SmsStatus(uint sms_id, DateTime submitted_on, DateTime last_status_time, string recipient,
            int status_code, string status_txt, int sms_qty, decimal charge_amount);

        readonly HttpListener listener = new HttpListener();
        readonly string basePath;
        readonly string apiToken;
        // Every accepted message; its id is its index + 1.
        readonly List<SmsStatus> messages = new List<SmsStatus>();

        public SmsGateway(string prefix, string apiToken)
        {
            listener.Prefixes.Add(prefix);
            basePath = prefix.Substring(prefix.IndexOf('/', prefix.IndexOf("//") + 2));
            this.apiToken = apiToken;
        }

        public void Start()
        {
            listener.Start();
            Task.Run(Serve);
        }

        public void Dispose()
        {
            listener.Close();
        }

        // One request at a time, so the message list needs no lock.
        async Task Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await listener.GetContextAsync();
                }
                catch (Exception) when (!listener.IsListening)
                {
                    return;
                }
                Answer(context);
            }
        }

        void Answer(HttpListenerContext context)
        {
            var path = context.Request.Url.AbsolutePath;
            var status = 200;
            string body;
            if (path != basePath + "SendSms" && path != basePath + "GetSMSStatus")
            {
                status = 404;
                body = "Not found";
            }
            else
            {
                try
                {
                    using var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8);
                    using var request = JsonDocument.Parse(reader.ReadToEnd());
                    var root = request.RootElement;
                    var token = Text(root, "apitoken");
                    body = string.IsNullOrEmpty(token) ? Error(39, "API token not provided")
                        : token != apiToken ? Error(44, "Invalid API token")
                        : path.EndsWith("SendSms") ? SendSms(root) : GetSMSStatus(root);
                }
                catch (JsonException ex)
                {
                    status = 400;
                    body = ex.Message;
                }
            }

            var bytes = Encoding.UTF8.GetBytes(body);
            context.Response.StatusCode = status;
            context.Response.ContentType = (body.StartsWith("[") ? "application/json" : "text/plain") + "; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes);
            context.Response.Close();
        }

        string SendSms(JsonElement root)
        {
            var senderId = Text(root, "senderid");
            if (string.IsNullOrEmpty(senderId))
                return Error(1, "Sender id is empty");
            if (senderId.Length > 11)
                return Error(4, "Alphanumeric sender id is longer than 11 characters");

            var parts = root.TryGetProperty("messages", out var list) && list.ValueKind == JsonValueKind.Array
                ? list.EnumerateArray().ToList() : new List<JsonElement>();
            if (parts.Count == 0)
                return Error(12, "No destination numbers provided");
            foreach (var part in parts)
            {
                var destination = Text(part, "destination") ?? "";
                if (destination.Length == 0 || !destination.All(char.IsAsciiDigit))
                    return Error(13, $"Invalid destination number {destination}");
                if (string.IsNullOrEmpty(Text(part, "message")))
                    return Error(10, "SMS text is empty");
            }

            var priceCategory = root.TryGetProperty("price_category", out var pc) && pc.ValueKind == JsonValueKind.Number ? pc.GetInt32() : 0;
            var now = DateTime.UtcNow;
            now = new DateTime(now.Ticks - now.Ticks % TimeSpan.TicksPerSecond, DateTimeKind.Utc);
            var accepted = new List<object>();
            foreach (var part in parts)
            {
                var length = Text(part, "message").Length;
                var smsQty = length <= 160 ? 1 : (length + 152) / 153;
                var sms = new SmsStatus((uint)messages.Count + 1, now, now, Text(part, "destination"),
                    100001, "Sent", smsQty, smsQty * (priceCategory == 0 ? 0.04m : 0.03m));
                messages.Add(sms);
                accepted.Add(new { smsid = sms.sms_id, destination = sms.recipient });
            }
            return JsonSerializer.Serialize(accepted);
        }

        string GetSMSStatus(JsonElement root)
        {
            var ids = new List<uint>();
            if (root.TryGetProperty("sms_ids", out var list) && list.ValueKind == JsonValueKind.Array)
            {
                foreach (var item in list.EnumerateArray())
                {
                    if (item.ValueKind != JsonValueKind.Number || !item.TryGetUInt32(out var id))
                        return Error(42, "sms_ids holds an invalid id");
                    ids.Add(id);
                }
            }
            if (ids.Count == 0)
                return Error(42, "No sms_ids provided");

            var found = ids.Where(id => id >= 1 && id <= messages.Count).Select(id => messages[(int)id - 1]).ToList();
            if (found.Count == 0)
                return Error(43, "No submitted SMS found");
            return JsonSerializer.Serialize(found);
        }

        static string Text(JsonElement element, string name)
        {
            return element.ValueKind == JsonValueKind.Object && element.TryGetProperty(name, out var value)
                && value.ValueKind == JsonValueKind.String ? value.GetString() : null;
        }

        static string Error(int code, string message)
        {
            return $"Error: {code} - {message}";
        }
    }
}
