// Plays the COM client's part: creates the helper, calls one of its methods and prints its answer.
using System;
using Drareren.Taltatro.ActivexSmsHelper;

// Typed as the interface, so only its members are reachable here.
ITaltatroHelper helper = new TaltatroHelper();

// The optional price category at args[index], or 0 when absent; int.Parse throws on non-numeric
// text.
int PriceCategory(int index) => args.Length > index ? int.Parse(args[index]) : 0;

// An unknown verb, or a known one with too few arguments (single with four), falls to null and
// selects the usage text.
string answer = (args.Length > 0 ? args[0] : "") switch
{
    "test" when args.Length >= 2 => helper.test(args[1]),
    "single" when args.Length >= 5 => helper.SendSingleSms(args[1], args[2], args[3], args[4], PriceCategory(5)),
    "multi" when args.Length >= 5 => helper.SendMultiSms(args[1], args[2], args[3], args[4], PriceCategory(5)),
    "status" when args.Length >= 3 => helper.CheckSmsStatus(args[1], args[2]),
    _ => null
};

if (answer == null)
{
    Console.Error.WriteLine("usage: SmsHelperExample test <text>");
    Console.Error.WriteLine("       SmsHelperExample single <apitoken> <senderid> <destination> <message> [price_category]");
    Console.Error.WriteLine("       SmsHelperExample multi <apitoken> <senderid> <destinations> <messages> [price_category]");
    Console.Error.WriteLine("       SmsHelperExample status <apitoken> <sms_ids>");
    Console.Error.WriteLine("Separate destinations, messages and sms_ids with '|'.");
    // Exit code 2 means bad usage; 0 follows any answer, including an Error: text from the helper.
    return 2;
}

Console.WriteLine(answer);
return 0;
