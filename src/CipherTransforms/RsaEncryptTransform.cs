using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using App.Licensing;

namespace CipherTransforms
{
    /// <summary>
    /// The static constructor checks this license before the type is first used, so an invalid
    /// license surfaces as a type initialization failure.
    /// </summary>
    [System.ComponentModel.LicenseProvider(typeof(KeyedLicenseProvider))]
    class RsaEncryptTransform : ICryptoTransform, IDisposable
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

        // Set InputBlockSize property to 117 (117 bytes = 936 bits)
        // Because we're using 1024-bit RSA key we can't encrypt
        // more data at a time
        public int InputBlockSize
        {
            get
            {
                // 117 is the 128-byte modulus of a 1024-bit key minus the 11 bytes of PKCS#1 v1.5
                // padding that Encrypt(block, false) adds. These sizes hold only for a 1024-bit
                // key.
                return 117;
            }
        }
        
        // The output block size is 128 bytes, or 1024 bits
        public int OutputBlockSize
        {
            get
            {
                // A PKCS#1 encryption always returns the full modulus length, 128 bytes for a
                // 1024-bit key, whatever the input size.
                return 128;
            }
        }
        
        #endregion

        #region Init

        static RsaEncryptTransform()
        {
            System.ComponentModel.LicenseManager.Validate(typeof(RsaEncryptTransform));
        }

        /// <summary>
        /// This leaves rsa null, so both transform methods then throw. Only the provider
        /// constructor gives a usable transform.
        /// </summary>
        public RsaEncryptTransform()
        {
            Startup.Bootstrap.Initialize();
        }

        // Pass the key in the constructor
        public RsaEncryptTransform(RSACryptoServiceProvider provider)
        {
            Startup.Bootstrap.Initialize();
            rsa = provider;
        }

        /// <summary>
        /// Nothing is released here. The caller keeps ownership of the provider passed in.
        /// </summary>
        public void Dispose()
        {
        }

        #endregion

        #region Overriden Methods

        // TransformBlock.
        // This is where all the
        // transform happens
        // RSA can only handle
        // one input block

        public int TransformBlock(byte[] inputBuffer, int inputOffset, int inputCount, byte[] outputBuffer, int outputOffset)
        {
            // prey that the user doesn't pass more than this.InputBlockSize bytes
            byte[] block = new byte[inputCount];
            // This throws if inputOffset plus inputCount runs past inputBuffer. With
            // CanTransformMultipleBlocks false, CryptoStream passes one InputBlockSize block per
            // call.
            Array.Copy(inputBuffer, inputOffset, block, 0, inputCount);

            // encypt the block
            byte[] encrypted = rsa.Encrypt(block, false);

            // copy the encrypted block to the output
            encrypted.CopyTo(outputBuffer, outputOffset);

            // we don't know what the length of the
            // encrypted block will be, so we tell the user
            return encrypted.Length;
        }

        // TransformFinalBlock.
        // Gets called when it's time
        // to encrypt the very last
        // block
        public byte[] TransformFinalBlock(byte[] inputBuffer, int inputOffset, int inputCount)
        {
            // prey that the user doesn't pass more than this.InputBlockSize bytes
            byte[] block = new byte[inputCount];
            Array.Copy(inputBuffer, inputOffset, block, 0, inputCount);

            // encrypt the block
            byte[] encrypted = rsa.Encrypt(block, false);

            // return the transformed block
            return encrypted;
        }

        #endregion
    }
}
