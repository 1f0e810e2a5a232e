using System;
using EvvoLix;
using Protocol;

/// <summary>
/// Asks an EvvoLix licence server whether a product is licensed on this machine.
/// Usage: EvvoLix.Example.exe [host] [port] [product]
/// </summary>
internal static class Program
{
	private static void Main(String[] args)
	{
		String host = args.Length > 0 ? args[0] : "localhost";
		// A port that is not a number makes Int32.Parse throw. Absent arguments fall back to
		// localhost, 7070 and EvvoLix.
		Int32 port = args.Length > 1 ? Int32.Parse(args[1]) : 7070;
		String product = args.Length > 2 ? args[2] : "EvvoLix";
		EvvoLixClient client = new EvvoLixClient(host, port, product);
		Errors errors = client.Validate();
		Console.WriteLine("Errors: " + errors);
		Console.WriteLine("Valid: " + client.Valid);
	}
}
