using System;
using System.Text;
using System.IO;
using System.Security.Cryptography;
using CipherTransforms;
using DecryptionTransforms;
using App.Licensing;
using ProcessMemoryTools;

namespace Encryption
{
    [System.ComponentModel.LicenseProvider(typeof(KeyedLicenseProvider))]
    class RsaCrypto
    {
        public static RSACryptoServiceProvider Provider;
        static string keyXml;

        static RsaCrypto()
        {
            // Validation runs first, so an unlicensed caller fails before the key text is loaded.
            System.ComponentModel.LicenseManager.Validate(typeof(RsaCrypto));
            Startup.Bootstrap.Initialize();
            keyXml = ProcessMemoryHelper.LoadEncodedText(1676);
        }

        public RsaCrypto()
        {
            Startup.Bootstrap.Initialize();
        }
        
        public static void InitializeProvider()
        {
            // Provider type 1 is PROV_RSA_FULL. The machine key store keeps the named container at
            // machine level rather than in the user profile.
            CspParameters parameters = new CspParameters(1);
            parameters.KeyContainerName = "050603 Key Pair";
            parameters.Flags = CspProviderFlags.UseMachineKeyStore;
            parameters.ProviderName = "Microsoft Strong Cryptographic Provider";
            // Every call replaces the shared Provider, so it holds whichever key the most recent
            // call loaded.
            Provider = new RSACryptoServiceProvider(parameters);
        }

        public static string Encrypt(string text)
        {
            return Encrypt(text, keyXml);
        }

        public static string Encrypt(string text, string key)
        {
            InitializeProvider();
            Provider.FromXmlString(key);
            byte[] plain = System.Text.Encoding.UTF8.GetBytes(text);
            // The UTF-8 bytes must fit in one block, which is the modulus minus 11 bytes (245
            // bytes for a 2048-bit key). Longer input makes Encrypt throw CryptographicException.
            byte[] encrypted = Provider.Encrypt(plain, false);
            return Convert.ToBase64String(encrypted);
        }

        public static string Decrypt(string text)
        {
            return Decrypt(text, keyXml);
        }

        public static string Decrypt(string text, string key)
        {
            InitializeProvider();
            // Decoding runs before FromXmlString, so malformed Base64 throws FormatException
            // before any key is loaded.
            byte[] encrypted = Convert.FromBase64String(text);
            Provider.FromXmlString(key);
            byte[] plain = Provider.Decrypt(encrypted, false);
            return System.Text.Encoding.UTF8.GetString(plain);
        }

        public static string GenerateKeyXml()
        {
            // Passing true exports the private parameters too, so the returned XML can decrypt as
            // well as encrypt.
            return new RSACryptoServiceProvider(2048).ToXmlString(true);
        }

        public static void EncryptStreamToFile(Stream source, string path)
        {
            InitializeProvider();
            Provider.FromXmlString(keyXml);

            int read;

            RsaEncryptTransform transform = new RsaEncryptTransform(Provider);

            FileStream output = File.Create(path);
            byte[] buffer = new byte[transform.OutputBlockSize];

            // Read mode pulls from source and encrypts as it goes. The source is left open for the
            // caller.
            CryptoStream cryptoStream = new CryptoStream(source, transform, CryptoStreamMode.Read);
            
            // Each 117-byte input block becomes 128 bytes of output.
            while ((read = cryptoStream.Read(buffer, 0, buffer.Length)) > 0)
            {
                output.Write(buffer, 0, read);

            }

            output.Close();
        }

        public static MemoryStream DecryptFileToStream(string path)
        {
            int read;
            MemoryStream result = new MemoryStream();

            InitializeProvider();
            Provider.FromXmlString(keyXml);

            RsaDecryptTransform transform = new RsaDecryptTransform(Provider);

            byte[] buffer = new byte[transform.OutputBlockSize];

            FileStream input = System.IO.File.Open(path, System.IO.FileMode.Open);
            CryptoStream cryptoStream = new CryptoStream(input, transform, CryptoStreamMode.Read);

            while ((read = cryptoStream.Read(buffer, 0, buffer.Length)) > 0)
            {
                result.Write(buffer, 0, read);
            }
            input.Close();

            // The position is left at the end of the plaintext, so callers must rewind before
            // reading.
            return result;
        }
    }
}
