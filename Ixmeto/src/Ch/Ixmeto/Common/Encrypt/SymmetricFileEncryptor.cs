using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Ch.Ixmeto.Common.Encrypt
{
    /// <summary>
    /// Encrypt and Decrypt must receive these same values; changing any of them makes earlier
    /// encrypted files unreadable.
    /// </summary>
    internal class RijndaelSimpleSettings
    {
        public const string PassPhrase = "YOUR_PASS_PHRASE";
        public const string SaltValue = "YOUR_SALT_VALUE";
        public const int PasswordIterations = 2;
        /// <summary>
        /// Read as ASCII, one byte per character, so it must stay 16 characters to match the
        /// 16-byte block size.
        /// </summary>
        public const string InitVector = "@1B2c3D4e5F6g7H8";
        /// <summary>
        /// In bits; divided by 8 this gives a 32-byte key.
        /// </summary>
        public const int KeySize = 256;
    }

    /// <summary>
    /// Implements a simple wrapper around the .NET symmetric Rijndael encryption
    /// algorithm as implemented in the RijndaelManaged encryption class.
    /// This class is used primarily to encrypt short strings such as passwords
    /// and connection strings. In addition to encrypting the string the class
    /// also Base64 encodes the encrypted value so you can embed the results into
    /// Settings files or Web.Config files.
    /// </summary>
    /// <remarks>
    /// If you change any of the settings or the pass phrases You might not be able hot decrypt!
    /// </remarks>
    internal class RijndaelSimple
    {
        /// <summary>
        /// With the default PKCS7 padding, n plain bytes become 16 × (n / 16 + 1) cipher bytes,
        /// e.g. 20 → 32, 16 → 32, 0 → 16; Base64 then turns 32 bytes into 44 characters. The IV
        /// must encode to exactly 16 bytes, or CreateEncryptor throws.
        /// </summary>
        public static string Encrypt(string plainText,
            string passPhrase,
            string saltValue,
            int passwordIterations,
            string initVector,
            int keySize)
        {
            // Convert strings into byte arrays.
            // Let us assume that strings only contain ASCII codes.
            // If strings include Unicode characters, use Unicode, UTF7, or UTF8 encoding.
            byte[] initVectorBytes = Encoding.ASCII.GetBytes(initVector);
            // Encoding.ASCII turns each non-ASCII character into '?', so salts differing only in
            // such characters derive the same key.
            byte[] saltValueBytes = Encoding.ASCII.GetBytes(saltValue);

            // Convert our plaintext into a byte array.
            // Let us assume that plaintext contains UTF8-encoded characters.
            byte[] plainTextBytes = Encoding.UTF8.GetBytes(plainText);

            // First, we must create a password, from which the key will be derived.
            // This password will be generated from the specified passphrase and
            // salt value. Password creation can be done in several iterations.
            Rfc2898DeriveBytes password = new Rfc2898DeriveBytes(passPhrase, saltValueBytes, passwordIterations);

            // Use the password to generate pseudo-random bytes for the encryption
            // key. Specify the size of the key in bytes (instead of bits).
            byte[] keyBytes = password.GetBytes(keySize / 8);

            // Create uninitialized Rijndael encryption object.
            RijndaelManaged rijndael = new RijndaelManaged();
            // It is reasonable to set encryption mode to Cipher Block Chaining
            // (CBC). Use default options for other symmetric key parameters.
            rijndael.Mode = CipherMode.CBC;

            // Generate encryptor from the existing key bytes and initialization
            // vector. Key size will be defined based on the number of the key
            // bytes.
            ICryptoTransform encryptor = rijndael.CreateEncryptor(keyBytes, initVectorBytes);

            // Define memory stream which will be used to hold encrypted data.
            MemoryStream memoryStream = new MemoryStream();

            // Define cryptographic stream (always use Write mode for encryption).
            CryptoStream cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write);
            // Start encrypting.
            cryptoStream.Write(plainTextBytes, 0, plainTextBytes.Length);

            // Finish encrypting.
            cryptoStream.FlushFinalBlock();

            // Convert our encrypted data from a memory stream into a byte array.
            byte[] cipherTextBytes = memoryStream.ToArray();

            // Close both streams.
            memoryStream.Close();
            // The cipher text was already copied out by ToArray, so the order of the two Close
            // calls does not change the result.
            cryptoStream.Close();

            // Convert encrypted data into a base64-encoded string.
            string cipherText = Convert.ToBase64String(cipherTextBytes);

            // Return encrypted string.
            return cipherText;
        }

        /// <summary>
        /// Decrypts specified ciphertext using Rijndael symmetric key algorithm.
        /// </summary>
        /// <param name="cipherText">
        /// Base64-formatted ciphertext value.
        /// </param>
        /// <param name="passPhrase">
        /// Passphrase from which a pseudo-random password will be derived. The
        /// derived password will be used to generate the encryption key.
        /// Passphrase can be any string. In this example we assume that this
        /// passphrase is an ASCII string.
        /// </param>
        /// <param name="saltValue">
        /// Salt value used along with passphrase to generate password. Salt can
        /// be any string. In this example we assume that salt is an ASCII string.
        /// </param>
        /// <param name="passwordIterations">Number of iterations used to generate password. One or
        /// two iterations should be enough.</param>
        /// <param name="initVector">
        /// Initialization vector (or IV). This value is required to encrypt the
        /// first block of plaintext data. For RijndaelManaged class IV must be
        /// exactly 16 ASCII characters long.
        /// </param>
        /// <param name="keySize">
        /// Size of encryption key in bits. Allowed values are: 128, 192, and 256.
        /// Longer keys are more secure than shorter keys.
        /// </param>
        /// <returns>
        /// Decrypted string value.
        /// </returns>
        /// <remarks>
        /// Most of the logic in this function is similar to the Encrypt
        /// logic. In order for decryption to work, all parameters of this function
        /// - except cipherText value - must match the corresponding parameters of
        /// the Encrypt function which was called to generate the
        /// ciphertext.
        /// </remarks>
        public static string Decrypt(string cipherText,
            string passPhrase,
            string saltValue,
            int passwordIterations,
            string initVector,
            int keySize)
        {
            // Convert strings defining encryption key characteristics into byte
            // arrays. Let us assume that strings only contain ASCII codes.
            // If strings include Unicode characters, use Unicode, UTF7, or UTF8
            // encoding.
            byte[] initVectorBytes = Encoding.ASCII.GetBytes(initVector);
            // Must be converted exactly as in Encrypt, or a different key and IV result and
            // decryption fails.
            byte[] saltValueBytes = Encoding.ASCII.GetBytes(saltValue);

            // Convert our ciphertext into a byte array.
            byte[] cipherTextBytes = Convert.FromBase64String(cipherText);

            // First, we must create a password, from which the key will be 
            // derived. This password will be generated from the specified 
            // passphrase and salt value. Password creation can be done in
            // several iterations.
            Rfc2898DeriveBytes password = new Rfc2898DeriveBytes(passPhrase, saltValueBytes, passwordIterations);

            // Use the password to generate pseudo-random bytes for the encryption
            // key. Specify the size of the key in bytes (instead of bits).
            byte[] keyBytes = password.GetBytes(keySize / 8);

            // Create uninitialized Rijndael encryption object.
            RijndaelManaged rijndael = new RijndaelManaged();

            // It is reasonable to set encryption mode to Cipher Block Chaining
            // (CBC). Use default options for other symmetric key parameters.
            rijndael.Mode = CipherMode.CBC;

            // Generate decryptor from the existing key bytes and initialization 
            // vector. Key size will be defined based on the number of the key 
            // bytes.
            ICryptoTransform decryptor = rijndael.CreateDecryptor(keyBytes, initVectorBytes);

            // Define memory stream which will be used to hold encrypted data.
            MemoryStream memoryStream = new MemoryStream(cipherTextBytes);

            // Define cryptographic stream (always use Read mode for decryption).
            CryptoStream cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read);

            // Since at this point we don't know what the size of decrypted data
            // will be, allocate the buffer long enough to hold ciphertext;
            // plaintext is never longer than ciphertext.
            byte[] plainTextBytes = new byte[cipherTextBytes.Length];

            // Start decrypting.
            int decryptedByteCount = cryptoStream.Read(plainTextBytes, 0, plainTextBytes.Length);

            // Close both streams.
            memoryStream.Close();
            cryptoStream.Close();

            // Only the bytes Read reported are decoded; the buffer is sized to the cipher text, so
            // the padding-sized tail stays unused.
            return Encoding.UTF8.GetString(plainTextBytes, 0, decryptedByteCount);
        }
    }

    /// <summary>
    /// This class is use to encrypt/decrypt a ASCII file used to transfer confidential date to a plant or another machine.
    /// An application that collect or produces confidential date will crypt it in this kind of file. On the ohter side, another application will be able to read those confidential date.
    /// Encrypted file are not human readable.
    /// </summary>
    public class SymmetricFileEncryptor
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public SymmetricFileEncryptor()
        {
        }

        /// <summary>
        /// Encrypt a file. Enrcypted file is not human readable.
        /// </summary>
        /// <param name="decryptedFileName">File to crypt.</param>
        /// <param name="encryptedFileName">Crypted file.A file of this name will be created.</param>
        /// <param name="exceptionMessage">Report any exception.</param>
        public void EncryptFile(string decryptedFileName, string encryptedFileName, out string exceptionMessage)
        {
            // Each step runs only while exceptionMessage is still empty, so the first error stops
            // the chain and no output file is written after a failed read or encryption.
            try
            {
                var sourceString = ReadFile(decryptedFileName, out exceptionMessage);
                if (string.IsNullOrEmpty(exceptionMessage))
                {
                    string encryptedString;
                    EncryptText(sourceString, out encryptedString, out exceptionMessage);
                    if (string.IsNullOrEmpty(exceptionMessage))
                    {
                        WriteTextInFile(encryptedFileName, encryptedString, out exceptionMessage);
                    }
                }
            }
            catch (Exception ex)
            {
                // Catches what the helpers do not turn into a message, such as StreamReader
                // failing to open the file in ReadFile.
                exceptionMessage = ex.Message;
            }
        }

        /// <summary>
        /// Decrypt a file.
        /// </summary>
        /// <param name="encryptedFileName">File to decrypt.</param>
        /// <param name="decryptedFileName">Decrypted file.A file of this name will be created.</param>
        /// <param name="exceptionMessage">Report any exception.</param>
        public void DecryptFile(string encryptedFileName, string decryptedFileName, out string exceptionMessage)
        {
            // The output file is created only after the string overload decrypts without a
            // message.
            try
            {
                string decryptedString;
                this.DecryptFile(encryptedFileName, out decryptedString, out exceptionMessage);
                if (string.IsNullOrEmpty(exceptionMessage))
                {
                    WriteTextInFile(decryptedFileName, decryptedString, out exceptionMessage);
                }
            }
            catch (Exception ex)
            {
                exceptionMessage = ex.Message;
            }
        }

        /// <summary>
        /// Decrypt a file.
        /// </summary>
        /// <param name="encryptedFileName">File to decrypt.</param>
        /// <param name="decryptedString">The decrypted string</param>
        /// <param name="exceptionMessage">Report any exception.</param>
        public void DecryptFile(string encryptedFileName, out string decryptedString, out string exceptionMessage)
        {
            // Set first so the out value is defined even when reading fails or an exception is
            // caught.
            decryptedString = string.Empty;
            try
            {
                var encryptedString = ReadFile(encryptedFileName, out exceptionMessage);
                if (string.IsNullOrEmpty(exceptionMessage))
                {
                    DecryptText(encryptedString, out decryptedString, out exceptionMessage);
                }
            }
            catch (Exception ex)
            {
                exceptionMessage = ex.Message;
            }
        }

        // Decrypts the specified file and put strings in a List collection. Each string is a content of a line.
        public void DecryptFileInCollection(string encryptedFileName, out List<string> decryptedStringList, bool skipEmptyLines, out string exceptionMessage)
        {
            // Every early return leaves an empty list, never null.
            decryptedStringList = new List<string>();

            // Checked first because FileInfo throws on a null or empty path.
            if (string.IsNullOrEmpty(encryptedFileName))
            {
                exceptionMessage = ("encryptedFileName is null or empty");
                return;
            }

            var fileInfo = new FileInfo(encryptedFileName);
            // Directory is null for a root path; a missing file is reported as a message, not
            // thrown.
            if ((fileInfo.Directory == null) || (!fileInfo.Exists))
            {
                exceptionMessage = string.Format("File {0} not exist", encryptedFileName);
                return;
            }

            try
            {
                // decrypt file.
                string decryptedString;
                this.DecryptFile(encryptedFileName, out decryptedString, out exceptionMessage);

                // copy characters in collection
                if (string.IsNullOrEmpty(exceptionMessage))
                {
                    // An empty decrypted text yields an empty list even when skipEmptyLines is
                    // false.
                    if (!string.IsNullOrEmpty(decryptedString))
                    {
                        // Split into list of Strings using Environment.NewLine delimiter.
                        var splittingResult = decryptedString.Split(Environment.NewLine.ToCharArray());
                        // Split uses each character of Environment.NewLine separately, so with
                        // "\r\n" the text "a\r\nb" gives "a", "", "b".
                        for (int i = 0; i < splittingResult.Length; i++)
                        {
                            // With skipEmptyLines these empty entries and real blank lines are
                            // dropped; otherwise every entry is kept in order.
                            if (!string.IsNullOrEmpty(splittingResult[i]) || !skipEmptyLines)
                            {
                                decryptedStringList.Add(splittingResult[i]);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                exceptionMessage = ex.Message;
            }
        }

        /// <summary>
        /// A missing file gives an empty string plus a message; the caller must check
        /// exceptionMessage, not the returned text.
        /// </summary>
        private string ReadFile(string fileName, out string exceptionMessage)
        {
            var resultText = string.Empty;
            exceptionMessage = string.Empty;

            var fileInfo = new FileInfo(fileName);
            if ((fileInfo.Directory == null) || (!fileInfo.Exists))
            {
                exceptionMessage = string.Format("File {0} not exist", fileName);
                return resultText;
            }

            // StreamReader honours a byte order mark and otherwise reads UTF-8.
            using (var reader = new StreamReader(fileName))
            {
                try
                {
                    resultText = reader.ReadToEnd();
                    reader.Close();
                }
                catch
                {
                    resultText = string.Empty;
                }
            }
            return resultText;
        }

        private void WriteTextInFile(string fileName, string textContent, out string exceptionMessage)
        {
            exceptionMessage = string.Empty;
            try
            {
                // FileMode.Create replaces an existing file or creates a new one; StreamWriter on
                // a stream writes UTF-8 without a byte order mark.
                using (var sw = new StreamWriter(new FileStream(fileName, FileMode.Create)))
                {
                    sw.Write(textContent); // add the contents of your string.
                    sw.Flush();
                    sw.Close(); // close the stream
                }
            }
            catch (Exception ex)
            {
                exceptionMessage = ex.Message;
            }
        }

        /// <summary>
        /// Always uses the fixed RijndaelSimpleSettings, so only DecryptText with the same settings
        /// can read the result. On failure encryptedString stays empty and the error text goes to
        /// exceptionMessage.
        /// </summary>
        public void EncryptText(string sourceString, out string encryptedString, out string exceptionMessage)
        {
            encryptedString = string.Empty;
            exceptionMessage = string.Empty;
            try
            {
                encryptedString = RijndaelSimple.Encrypt(sourceString,
                    RijndaelSimpleSettings.PassPhrase,
                    RijndaelSimpleSettings.SaltValue,
                    RijndaelSimpleSettings.PasswordIterations,
                    RijndaelSimpleSettings.InitVector,
                    RijndaelSimpleSettings.KeySize);
            }
            catch (Exception ex)
            {
                exceptionMessage = ex.Message;
            }
        }

        /// <summary>
        /// Bad Base64 input or cipher text made with other settings ends up as a message here, not
        /// as a thrown exception; decryptedString then stays empty.
        /// </summary>
        public void DecryptText(string encryptedString, out string decryptedString, out string exceptionMessage)
        {
            decryptedString = string.Empty;
            exceptionMessage = string.Empty;
            try
            {
                decryptedString = RijndaelSimple.Decrypt(encryptedString,
                    RijndaelSimpleSettings.PassPhrase,
                    RijndaelSimpleSettings.SaltValue,
                    RijndaelSimpleSettings.PasswordIterations,
                    RijndaelSimpleSettings.InitVector,
                    RijndaelSimpleSettings.KeySize);
            }
            catch (Exception ex)
            {
                exceptionMessage = ex.Message;
            }
        }
    }
}
