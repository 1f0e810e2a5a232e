using System;
using System.Security.Cryptography;
using System.Web.Security;
using System.Management;
using System.Web;
using System.Xml.Serialization;
using System.Web.Services;
using System.IO;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Resources;
using System.ComponentModel;
namespace App.Licensing
{
    internal partial class KeyedLicenseProvider : LicenseProvider
    {
        #region method DecryptString
        /// <summary>
        /// NoInlining keeps this method a separate call, so it is never folded into its callers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static String DecryptString(String e)
		{
			// placeholders for the 32-byte key and the 16-byte IV
			byte[] key=new byte[32];
			byte[] iv=new byte[16];
			RijndaelManaged rijndael;
			rijndael=new RijndaelManaged();
			e3BlcGaKiU(rijndael,CipherMode.CBC);
			ICryptoTransform transform;
			transform=(ICryptoTransform)ep2ljV7CTN(rijndael,key,iv);
			MemoryStream memoryStream;
			memoryStream=new MemoryStream();
			CryptoStream cryptoStream;
			// In Write mode the CryptoStream passes transformed bytes on to memoryStream, so
			// memoryStream is read only after the following calls on cryptoStream.
			cryptoStream=new CryptoStream(memoryStream,transform,CryptoStreamMode.Write);
			Byte[] input;
			input=(byte[])e26lNJ6L5w(eDslnhxDUJ(),e);
			e4blZdZDs7(cryptoStream,input,0,input.Length);
			e2Ql4lvuhF(cryptoStream);
			Byte[] output;
			output=(byte[])eBplTiwgqH(memoryStream);
			ecelbtJcik(memoryStream);
			ecelbtJcik(cryptoStream);
			return (string)eVGlPBm0ES(output);
		}
		#endregion
    }
}
