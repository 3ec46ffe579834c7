// Starts the SMS gateway stand-in (see SmsGateway.cs) and serves until the process is stopped.
using System;
using System.Threading;
using TaltatroGateway;

if (args.Length < 2)
{
    Console.Error.WriteLine("usage: dotnet run --project stubs/TaltatroGateway -- <listen prefix> <apitoken>");
    return 2;
}

using var gateway = new SmsGateway(args[0], args[1]);
gateway.Start();
Console.WriteLine($"Taltatro gateway stand-in listening on {args[0]}");
Thread.Sleep(Timeout.Infinite);
return 0;
