/*
 * Loads an encrypted license text from the string resources, base64-decodes and AES-decrypts it
 * into an in-memory stream, and hands that stream to the Aspose.Pdf license object. Init drives
 * the sequence: Decrypt fills the shared static licStream, SetLicense reads it, and the stream is
 * rewound afterwards. Any exception along the way, including one rethrown by Decrypt, makes Init
 * return false instead of propagating.
 */
using Aspose.Pdf;
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace TORSARA
{
    internal class License
    {
        private static byte[] IV = new byte[16];

        private static string KEYS = "LICENSE_KEY_HERE";

        private static Stream licStream;

        /// <summary>
        /// The key is the UTF-8 bytes of KEYS, so that string's byte count must be a valid AES key
        /// size or assigning Key throws. The output array is sized to the ciphertext length and
        /// filled by one Read call, so any bytes the plaintext does not reach stay zero.
        /// </summary>
        private static byte[] AESDecrypt(byte[] text)
        {
            SymmetricAlgorithm symmetricAlgorithm = Rijndael.Create();
            symmetricAlgorithm.Key = Encoding.UTF8.GetBytes(License.KEYS);
            symmetricAlgorithm.IV = License.IV;
            byte[] array = new byte[text.Length];
            MemoryStream stream = new MemoryStream(text);
            CryptoStream cryptoStream = new CryptoStream(stream, symmetricAlgorithm.CreateDecryptor(), CryptoStreamMode.Read);
            cryptoStream.Read(array, 0, array.Length);
            cryptoStream.Close();
            stream.Close();
            return array;
        }

        private static void Decrypt()
        {
            try
            {
                // The resource string is read back as text and must hold base64; a malformed value
                // makes FromBase64String throw, which Init turns into false.
                StreamReader streamReader = new StreamReader(new MemoryStream(Encoding.UTF8.GetBytes(StringManager.AsposeLic)));
                byte[] text = Convert.FromBase64String(streamReader.ReadToEnd());
                byte[] array = License.AESDecrypt(text);
                License.licStream = new MemoryStream(array);
                License.licStream.Position = 0L;
                streamReader.Close();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public static bool Init()
        {
            bool result;
            try
            {
                License.Decrypt();
                Aspose.Pdf.License license = new Aspose.Pdf.License();
                license.SetLicense(License.licStream);
                // Rewinding leaves licStream at byte zero in case SetLicense advanced it, so the
                // same stream can be read again later.
                License.licStream.Position = 0L;
            }
            catch (Exception)
            {
                result = false;
                return result;
            }
            result = true;
            return result;
        }
    }
}
