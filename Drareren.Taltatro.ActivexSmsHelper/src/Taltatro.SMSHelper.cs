/*
 * Exposes SMS sending and status lookup to COM clients as plain string methods, with lists passed
 * in and returned as '|'-separated text. Each public call creates a fresh Connector, runs Init
 * with the API token, and only then issues its request. Any failure ends the call with a string
 * "Error: <numeric code> - <message>" instead of throwing. SendSingleSms and SendMultiSms both
 * build destination and message arrays and share _sendSMS, which pairs them by index and formats
 * one "OK" entry per submitted SMS.
 */
using Drareren.Taltatro.ConnectorLib;
using Drareren.Taltatro.ConnectorLib.Models;
using System.Linq;
using System.Runtime.InteropServices;
using System;
using System.Globalization;

namespace Drareren.Taltatro.ActivexSmsHelper
{

    /// <summary>
    /// The COM registration pins this class id and ProgId; clients reach the methods only through
    /// ITaltatroHelper, because no class interface is generated.
    /// </summary>
    [Guid("9FC81E5C-F10F-48F7-BD5F-0B95076C2F2C")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("Drareren.Taltatro.SMSHelper")]
    public class TaltatroHelper : ITaltatroHelper
    {
        public string test(string s)
        {
            return $"Parameter value was: {s}";
        }

        /// <summary>
        /// On success, returns one entry per status record, joined with '|', each as
        /// id:submitted:lastStatus:recipient:code:text:qty:charge, with both times as Unix values.
        /// </summary>
        public string CheckSmsStatus(string apitoken, string sms_ids)
        {
            var c = new Connector();
            // Init here gets the fixed sender value "SMS", since a status query takes no sender
            // id.
            var initres = c.Init(apitoken, "SMS");
            if (initres.ErrorCode != SMS_SERVICE_ERROR_CODES.NO_ERROR)
                return $"Error: {(int)initres.ErrorCode} - {initres.ErrorMessage}";

            if (string.IsNullOrEmpty(sms_ids))
                return $"Error: {(int)SMS_SERVICE_ERROR_CODES.SMSIDS_PARAMETER_INVALID} - Empty sms_ids value";

            var spl = sms_ids.Split('|');
            if (spl.Length == 0)
                return $"Error: {(int)SMS_SERVICE_ERROR_CODES.SMSIDS_PARAMETER_INVALID} - sms_ids array has no element";

            var numIds = new uint[spl.Length];
            for (int i = 0, l = spl.Length; i < l; i++)
            {
                // Every segment must parse as an unsigned 32-bit number, so "12||13" or "-5" fails
                // the whole call before any request is made.
                if (!UInt32.TryParse(spl[i], out numIds[i]))
                    return $"Error: {(int)SMS_SERVICE_ERROR_CODES.SMSIDS_PARAMETER_INVALID} - some of the sms ids are (is) invalid numbers";
            }

            var res = c.GetSMSStatus(numIds);
            if (res.ErrorCode != SMS_SERVICE_ERROR_CODES.NO_ERROR)
                return $"Error: {(int)res.ErrorCode} - {res.ErrorMessage}";

            // The charge is formatted with the invariant culture, so a decimal point is always '.'
            // whatever the host locale.
            var outres = res.StatusInfo.Select(smsr =>
                $"{smsr.sms_id}:{smsr.submitted_on.DateTimeToUnix()}:{smsr.last_status_time.DateTimeToUnix()}:{smsr.recipient}:{(uint)smsr.status_code}:{smsr.status_txt}:{smsr.sms_qty}:{Convert.ToString(smsr.charge_amount, CultureInfo.InvariantCulture)}").ToArray();

            return string.Join("|", outres);
        }

        public string SendSingleSms(string apitoken, string senderid, string destination, string message, int price_category = 0)
        {
            return _sendSMS(apitoken, senderid, new[] { destination }, new[] { message }, price_category);
        }

        /// <summary>
        /// A '|' inside the message text is read as a separator between messages.
        /// </summary>
        public string SendMultiSms(string apitoken, string senderid, string destinations, string messages, int price_category = 0)
        {
            if ((destinations == null) || (messages == null))
                return $"Error: {(int)SMS_SERVICE_ERROR_CODES.ERROR_DEST_MSG_NULL} - destination array or messages array is null";

            var destSpl = destinations.Split('|');
            var messSpl = messages.Split('|');

            if ((destSpl.Length == 0) || (messSpl.Length == 0))
                return $"Error: {(int)SMS_SERVICE_ERROR_CODES.ERROR_DEST_MSG_COUNT_ZERO} - destination array or messages array has no elements";

            string[] mesToSend;
            // A single message with several destinations is repeated for each one, e.g. "a|b|c"
            // with "hi" sends "hi" three times; any other count mismatch is rejected later in
            // _sendSMS.
            if ((messSpl.Length == 1) && (destSpl.Length > 1))
            {
                mesToSend = new string[destSpl.Length];
                for (int i = 0, l = destSpl.Length; i < l; i++)
                {
                    mesToSend[i] = messSpl[0];
                }
            }
            else
                mesToSend = messSpl;

            return _sendSMS(apitoken, senderid, destSpl, mesToSend, price_category);
        }

        /// <summary>
        /// Both arrays must be the same length, because destinations[i] is sent with messages[i];
        /// the checks run before Init, so bad input never calls the connector.
        /// </summary>
        string _sendSMS(string apitoken, string senderid, string[] destinations, string[] messages, int price_category)
        {
            if ((destinations == null) || (messages == null))
                return $"Error: {(int)SMS_SERVICE_ERROR_CODES.ERROR_DEST_MSG_NULL} - destination array or messages array is null";

            if (destinations.Length != messages.Length)
                return $"Error: {(int)SMS_SERVICE_ERROR_CODES.ERROR_DEST_MSG_COUNT_MISMATCH} - destination array does not have the same number of elements as messages array";

            var c = new Connector();
            var initres = c.Init(apitoken, senderid);
            if (initres.ErrorCode != SMS_SERVICE_ERROR_CODES.NO_ERROR)
                return $"Error: {(int)initres.ErrorCode} - {initres.ErrorMessage}";

            var jparts = new HttpApiJSMSParts[destinations.Length];
            for (int i = 0, l = destinations.Length; i < l; i++)
            {
                jparts[i] = new HttpApiJSMSParts
                {
                    destination = destinations[i],
                    message = messages[i]
                };
            }

            var res = c.SendSms(jparts, price_category);
            if (res.ErrorCode != SMS_SERVICE_ERROR_CODES.NO_ERROR)
                return $"Error: {(int)res.ErrorCode} - {res.ErrorMessage}";

            // Each result is "OK ID:<smsid> - Num:<destination>", in the order SubmitInfo returns
            // them.
            var acres = new string[res.SubmitInfo.Length];
            for (int i = 0, l = res.SubmitInfo.Length; i < l; i++)
            {
                acres[i] = $"OK ID:{res.SubmitInfo[i].smsid} - Num:{res.SubmitInfo[i].destination}";
            }

            return string.Join("|", acres);
        }


    }

    /// <summary>
    /// As a dual interface, it can be called both through IDispatch by late-bound scripts and
    /// through the vtable.
    /// </summary>
    [Guid("062585A0-64D7-4F02-BE94-D48EBB522447"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface ITaltatroHelper
    {
        string test(string s);

        string SendSingleSms(string apitoken, string senderid, string destination, string message, int price_category = 0);
        string SendMultiSms(string apitoken, string senderid, string destinations, string messages, int price_category = 0);


        string CheckSmsStatus(string apitoken, string sms_ids);
    }
}
