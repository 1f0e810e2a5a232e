using System;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using ProcessMemoryTools;
using SystemInfoTools;
using Xunit;

public class TextTableTests
{
	[Fact]
	public void TableHoldsTheKeyTheIconNameAndTheReplyPattern()
	{
		RSACryptoServiceProvider rsa = new RSACryptoServiceProvider();
		// Offset 1676 must hold the XML of a full 1024-bit RSA key pair. A request is
		// round-tripped through it.
		rsa.FromXmlString(ProcessMemoryHelper.LoadEncodedText(1676));
		Assert.Equal(1024, rsa.KeySize);
		Assert.False(rsa.PublicOnly);
		Byte[] encrypted = rsa.Encrypt(Encoding.UTF8.GetBytes("VALIDATE Product"), false);
		Assert.Equal("VALIDATE Product", Encoding.UTF8.GetString(rsa.Decrypt(encrypted, false)));

		Assert.Equal("$this.Icon", ProcessMemoryHelper.LoadEncodedText(852));

		// Group 1 must parse as a Responses name, and group 2 must hold everything after it.
		Match match = new Regex(ProcessMemoryHelper.LoadEncodedText(3682)).Match("OK validation succeeded&Product&0");
		Assert.Equal(Telsavo.TCP.Responses.OK, (Telsavo.TCP.Responses)Enum.Parse(typeof(Telsavo.TCP.Responses), match.Groups[1].Value));
		Assert.Equal("validation succeeded&Product&0", match.Groups[2].Value);
	}

	[Fact]
	public void SystemInfoHoldsExactlyTheSelectedItems()
	{
		// No flags gives an empty string. Two flags give exactly those two items, in order.
		Assert.Equal("", SystemInfoReport.Build(false, false, false, false, false, false));
		String line = SystemInfoReport.Build(false, false, true, true, false, false);
		Assert.Equal(new[] { "OS: " + Environment.OSVersion, ".NET: " + Environment.Version }, line.Split(new[] { "; " }, StringSplitOptions.None));
	}
}
