using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using App.Licensing;

namespace DecryptionTransforms
{
    [System.ComponentModel.LicenseProvider(typeof(KeyedLicenseProvider))]
    class RsaDecryptTransform : ICryptoTransform, IDisposable
    {
        RSACryptoServiceProvider rsa;

        #region Properties

        // There are no restrictions on re-using the transform
        public bool CanReuseTransform
        {
            get
            {
                return true;
            }
        }

        // We do not process multiple blocks at a time
        public bool CanTransformMultipleBlocks
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Takes one whole 128-byte ciphertext block, the size the encrypt transform emits per
        /// block.
        /// </summary>
        public int InputBlockSize
        {
            get
            {
                return 128;
            }
        }

        /// <summary>
        /// This is the largest plaintext a 128-byte block can hold after its 11 bytes of padding
        /// are removed. A block may decrypt to fewer bytes.
        /// </summary>
        public int OutputBlockSize
        {
            get
            {
                return 117;
            }
        }

        #endregion

        #region Init

        static RsaDecryptTransform()
        {
            System.ComponentModel.LicenseManager.Validate(typeof(RsaDecryptTransform));
        }

        public RsaDecryptTransform()
        {
            Startup.Bootstrap.Initialize();
        }

        // Pass the key in the constructor
        public RsaDecryptTransform(RSACryptoServiceProvider provider)
        {
            Startup.Bootstrap.Initialize();
            rsa = provider;
        }

        public void Dispose()
        {
        }

        #endregion

        #region Implement interfaces

        public int TransformBlock(byte[] inputBuffer, int inputOffset, int inputCount, byte[] outputBuffer, int outputOffset)
        {
            byte[] block = new byte[inputCount];

            Array.Copy(inputBuffer, inputOffset, block, 0, inputCount);
            byte[] decrypted = rsa.Decrypt(block, false);
            decrypted.CopyTo(outputBuffer, outputOffset);
            // Returns the actual plaintext length, which can be below OutputBlockSize.
            return decrypted.Length;
        }

        // byte[0].ToArray() causes the cryptostream
        // to break so we send an empty array
        public byte[] TransformFinalBlock(byte[] inputBuffer, int inputOffset, int inputCount)
        {
            // When the ciphertext length is an exact multiple of 128, CryptoStream still calls
            // this with zero bytes. Decrypting an empty block would throw, so nothing is produced.
            if (inputCount == 0)
            {
                return new byte[0];
            }

            byte[] block = new byte[inputCount];
            Array.Copy(inputBuffer, inputOffset, block, 0, inputCount);
            // This needs the private key. A block that is not valid PKCS#1 v1.5 ciphertext for
            // this key throws CryptographicException.
            byte[] decrypted = rsa.Decrypt(block, false);
            return decrypted;
        }

        #endregion
    }
}
