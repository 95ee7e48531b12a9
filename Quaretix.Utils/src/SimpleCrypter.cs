/*
 * Encrypts and decrypts strings with SimpleRijndael using a fixed salt, SHA1, 3 iterations, a
 * fixed IV and a 256-bit key, so only the password varies.
 */
namespace Quaretix.Utils
{
   public class SimpleCrypter
   {
      /// <summary>
      /// Encrypt string
      /// </summary>
      /// <param name="value">fill string</param>
      /// <param name="password">password</param>
      /// <returns>encrypted string</returns>
      public static string EncryptString(string value, string password)
      {
         return SimpleRijndael.Encrypt(value, password, "SALT_PLACEHOLDER", "SHA1",
        3, "IV_PLACEHOLDER16", 256);
      }

      public static string DecryptString(string value, string password)
      {
         // Must pass exactly the constants used in EncryptString, or existing ciphertext can't be
         // decrypted.
         return SimpleRijndael.Decrypt(value, password, "SALT_PLACEHOLDER", "SHA1",
        3, "IV_PLACEHOLDER16", 256);
      }
   }
}
