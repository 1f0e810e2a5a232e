using System;
using System.ComponentModel;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace App.Licensing
{
	internal partial class KeyedLicenseProvider
	{
		/// <summary>
		/// Grants a licence when the key the context holds for the type decrypts to the type's full name.
		/// </summary>
		public override License GetLicense(LicenseContext context, Type type, Object instance, Boolean allowExceptions)
		{
			String key = context.GetSavedLicenseKey(type, null);
			if (key != null)
			{
				// Malformed Base64 or a failed decryption counts as no key and falls through to
				// the refusal below.
				try
				{
					// The key must decrypt to the type's exact full name, so a key made for one
					// type fails for every other type.
					if (DecryptString(key) == type.FullName)
					{
						return new KeyedLicense(key);
					}
				}
				catch (FormatException)
				{
				}
				catch (CryptographicException)
				{
				}
			}
			// True throws LicenseException naming the type. False returns null, which the license
			// manager treats as not valid.
			if (allowExceptions)
			{
				throw new LicenseException(type, instance, "No valid license key was found for the type " + type.FullName + ".");
			}
			return null;
		}

		private class KeyedLicense : License
		{
			private String key;

			public KeyedLicense(String key)
			{
				this.key = key;
			}

			public override String LicenseKey
			{
				get
				{
					return key;
				}
			}

			/// <summary>
			/// It holds no resources, so disposing does nothing.
			/// </summary>
			public override void Dispose()
			{
			}
		}

		#region members of DecryptString

		private static void e3BlcGaKiU(SymmetricAlgorithm algorithm, CipherMode mode)
		{
			algorithm.Mode = mode;
		}

		private static Object ep2ljV7CTN(SymmetricAlgorithm algorithm, Byte[] key, Byte[] iv)
		{
			return algorithm.CreateDecryptor(key, iv);
		}

		// a key's text is Base64
		private static Object eDslnhxDUJ()
		{
			return new Converter<String, Byte[]>(Convert.FromBase64String);
		}

		private static Object e26lNJ6L5w(Object decoder, String text)
		{
			return ((Converter<String, Byte[]>)decoder)(text);
		}

		private static void e4blZdZDs7(Stream stream, Byte[] buffer, Int32 offset, Int32 count)
		{
			stream.Write(buffer, offset, count);
		}

		private static void e2Ql4lvuhF(CryptoStream stream)
		{
			// The final block must be flushed before the output is read, or the last block and its
			// padding check are lost.
			stream.FlushFinalBlock();
		}

		private static Object eBplTiwgqH(MemoryStream stream)
		{
			return stream.ToArray();
		}

		private static void ecelbtJcik(Stream stream)
		{
			stream.Close();
		}

		private static Object eVGlPBm0ES(Byte[] bytes)
		{
			// The decrypted bytes are read as UTF-8 before being compared with the type name.
			return Encoding.UTF8.GetString(bytes);
		}

		#endregion
	}
}
