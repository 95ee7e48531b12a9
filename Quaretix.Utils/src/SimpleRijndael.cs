/*
 * Encrypts a string into Base64 text and decrypts it back, using Rijndael in CBC mode with a key
 * derived from a passphrase by PasswordDeriveBytes. Both methods rebuild the key from the same
 * inputs, so Decrypt succeeds only when every argument except the text matches what Encrypt
 * received.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Quaretix.Utils
{
   public class SimpleRijndael
   {
      public static string Encrypt(string plainText, string passPhrase, string saltValue,
        string hashAlgorithm, int passwordIterations, string initVector, int keySize)
      {
         byte[] initVectorBytes = Encoding.ASCII.GetBytes(initVector);
         byte[] saltValueBytes = Encoding.ASCII.GetBytes(saltValue);
         byte[] plainTextBytes = Encoding.UTF8.GetBytes(plainText);
         PasswordDeriveBytes password = new PasswordDeriveBytes(passPhrase, saltValueBytes, hashAlgorithm, passwordIterations);
         // keySize is in bits: 256 gives a 32-byte key.
         byte[] keyBytes = password.GetBytes(keySize / 8);
         RijndaelManaged symmetricKey = new RijndaelManaged();
         symmetricKey.Mode = CipherMode.CBC;
         // The IV is the ASCII bytes of initVector and must be one block long: 16 bytes at the
         // default 128-bit block size, so a 16-character ASCII string.
         ICryptoTransform encryptor = symmetricKey.CreateEncryptor(keyBytes, initVectorBytes);
         System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
         CryptoStream cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write);
         cryptoStream.Write(plainTextBytes, 0, plainTextBytes.Length);
         // FlushFinalBlock writes the last padded block. With the default PKCS7 padding, a 5-byte
         // text becomes 16 bytes, which is 24 Base64 characters.
         cryptoStream.FlushFinalBlock();
         byte[] cipherTextBytes = memoryStream.ToArray();
         memoryStream.Close();
         cryptoStream.Close();
         string cipherText = Convert.ToBase64String(cipherTextBytes);
         return cipherText;
      }

      public static string Decrypt(string cipherText, string passPhrase, string saltValue,
      string hashAlgorithm, int passwordIterations, string initVector, int keySize)
      {
         byte[] initVectorBytes = Encoding.ASCII.GetBytes(initVector);
         byte[] saltValueBytes = Encoding.ASCII.GetBytes(saltValue); byte[] cipherTextBytes = Convert.FromBase64String(cipherText);
         PasswordDeriveBytes password = new PasswordDeriveBytes(passPhrase, saltValueBytes, hashAlgorithm, passwordIterations);
         byte[] keyBytes = password.GetBytes(keySize / 8);
         RijndaelManaged symmetricKey = new RijndaelManaged();
         symmetricKey.Mode = CipherMode.CBC;
         ICryptoTransform decryptor = symmetricKey.CreateDecryptor(keyBytes, initVectorBytes);
         System.IO.MemoryStream memoryStream = new System.IO.MemoryStream(cipherTextBytes);
         CryptoStream cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read);
         // Plaintext is never longer than its ciphertext, so this buffer fits; only
         // decryptedByteCount bytes are decoded.
         byte[] plainTextBytes = new byte[cipherTextBytes.Length];
         int decryptedByteCount = cryptoStream.Read(plainTextBytes, 0, plainTextBytes.Length);
         memoryStream.Close();
         cryptoStream.Close();
         string plainText = Encoding.UTF8.GetString(plainTextBytes, 0, decryptedByteCount);
         return plainText;
      }
   }
}
