/*
 * Models the data exchanged with an SMS HTTP service. HTTPApiErrorResult parses text of the form
 * "Error: <code> - <message>" into separate parts. Several result classes share an error code and
 * message through OP_RESULT_BASE, and each adds its own array or object payload. TAsyncWebResult
 * holds a raw response string and splits it into lines each time SmsLogLines is read.
 */
using System;
using System.Text.RegularExpressions;

namespace Drareren.Taltatro.ConnectorLib.Models
{
    // SMS Ingrentient Types
    public enum SMS_INGRENTIENT_TYPES
    { 
        /// <summary>
        /// Values start at 1, so an unassigned field of this enum type holds 0, which has no name
        /// here.
        /// </summary>
        SENDERID        = 1,
        TEXT            = 2,
        DESTINATION_NUM = 3,
        OTHER           = 4
    };

    /*
     * data model wrapper class
     */
    public class HTTPApiErrorResult
    {
        /// <summary>
        /// Fills the properties from one regex match. For "Error: 34 - Missing data", HasError is
        /// true, RawError is the whole string, ErrorCode is 34, ErrorMessage is "Missing data" and
        /// HasErrorDetails is true. For non-matching text, HasError and HasErrorDetails are false,
        /// ErrorCode stays -1, and RawError and ErrorMessage stay null. A null ErrorStr makes
        /// Regex.Match throw ArgumentNullException.
        /// </summary>
        public HTTPApiErrorResult(string ErrorStr)
        {
            ErrorCode               = -1;
            HasErrorDetails         = false;

            // The pattern is anchored at both ends and allows exactly one whitespace character on
            // each side of the dash. The message group may be empty, and "." does not cross a
            // newline.
            Regex foundError        = new Regex(@"^Error:\s(\d{1,})\s\-\s(.*)$");
            Match regExMatch        = foundError.Match(ErrorStr);

            HasError                = regExMatch.Success;

            // For this pattern Groups.Count is always 3 (the whole match plus two groups), so both
            // count checks pass whenever the match succeeds.
            if (HasError && (regExMatch.Groups.Count>0))
            {
                RawError            = regExMatch.Groups[0].Value;

                if (regExMatch.Groups.Count > 2)
                {               
                    Int32 errorCode;
                    // TryParse leaves 0 when it fails. A digit run too large for Int32, as in
                    // "Error: 99999999999 - x", therefore yields ErrorCode 0 rather than -1.
                    Int32.TryParse(regExMatch.Groups[1].Value, out errorCode);

                    ErrorCode           = errorCode;
                    ErrorMessage        = regExMatch.Groups[2].Value;
                    // Group 1 holds only digits, so ErrorCode cannot be -1 here. The result
                    // therefore depends on whether the message text is non-empty.
                    HasErrorDetails     = ((ErrorCode != -1) && (!string.IsNullOrEmpty(ErrorMessage)));
                }  

            }
        }

        public int ErrorCode        { get; private set; }
        public string ErrorMessage  { get; private set; }
        public string RawError      { get; private set;  }
        public bool HasError        { get; private set; }
        public bool HasErrorDetails { get; private set; }
    }

    /*
     * switch to BASE OP RESULT Class 
     * as the model for the submission info has changes
     * 
     */

    public class OP_RESULT_BASE
    {
        public OP_RESULT_BASE()
        {
            // NO_ERROR is also the enum's zero value, so this assignment matches the default.
            ErrorCode = SMS_SERVICE_ERROR_CODES.NO_ERROR;
            ErrorMessage = null;
        }

        public SMS_SERVICE_ERROR_CODES ErrorCode { get; set; }
        public string ErrorMessage { get; set; }
    }

    public class OP_RESULT : OP_RESULT_BASE
    {
        public OP_RESULT()
        {
            // Callers must check SubmitInfo for null before use, because it stays null until the
            // service data is assigned.
            SubmitInfo = null;
        }
        
        public SubmissionInfo[] SubmitInfo { get; set; }
    }

    public class OP_RESULT_SMSSTAT : OP_RESULT_BASE 
    {

        /// <summary>
        /// StatusInfo is left null, and ErrorCode starts at NO_ERROR through the base constructor.
        /// </summary>
        public OP_RESULT_SMSSTAT() { }

        public SmsStatusInfo[] StatusInfo { get; set; }
    }

    public class OP_RESULT_ACCOUNT_INFO : OP_RESULT_BASE 
    {
        public OP_RESULT_ACCOUNT_INFO() { }

        public AccountBalanceInfo AccountBalance { get; set; }

      
    }

    public class OP_RESULT_SMSLOG : OP_RESULT_BASE
    {
        public OP_RESULT_SMSLOG() { }

        public SMSLogRow[] SMSLogRows { get; set; }
    }

    public class SMSLogParameters
    {
        public string submit_date                   { get; set; }
        /// <summary>
        /// Nullable, so a missing offset can be told apart from an offset of 0.
        /// </summary>
        public int? timezone_offset                 { get; set; }
        public string senderid                      { get; set; }
        public string destination                   { get; set; }
        public uint sms_id                          { get; set; }
        public uint batch_id                        { get; set; }
        public uint gt_sms_id                       { get; set; }

    }

    public class SubmissionInfo
    {
        public uint smsid                           { get; set; }
        public string destination                   { get; set; }
    }

    public class SmsStatusInfo
    {
        public uint sms_id                          { get; set; }
        public DateTime submitted_on                { get; set; }
        public DateTime last_status_time            { get; set; }
        public string recipient                     { get; set; }
        public DLR_CODES status_code                { get; set; }
        public string status_txt                    { get; set; }
        public int sms_qty                          { get; set; }
        public decimal charge_amount                { get; set; }
    }

    public class AccountBalanceInfo
    {
    }

    public class SMSLogRow
    {
    }

    public class HttpApiJSMSParts
    {
        public string destination                   { get; set; }
        public string message                       { get; set; }
    }

    public class TAsyncWebResult
    {
        public TAsyncWebResult()
        {
            // ErrorCode is not assigned here, so it starts at 0, which is NO_ERROR.
            Success         = false;
            ErrorMessage    = null;
        }
        
        public bool Success                 { get; set; }
        public SMS_SERVICE_ERROR_CODES ErrorCode      { get; set; }
        public string ErrorMessage          { get; set; }
        public string WebResultStr          { get; set; }
        /// <summary>
        /// Each read splits the string again and returns a new array.
        /// </summary>
        public string[] SmsLogLines         {
            get {
                try
                {
                    // Splits on '\n' and drops empty entries: "a\n\nb\n" gives ["a","b"]. With
                    // "\r\n" line endings each line keeps its trailing '\r'.
                    return WebResultStr.Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
                }
                catch
                {
                    // Reached when WebResultStr is null and Split throws, so callers get an empty
                    // array instead of an exception.
                    return new string[] { };
                }
            }
        }
    }

}
