// Stand-in for the commercial KellermanSoftware.EncryptionLibrary, which no package registry
// serves: only the members that Security's KeyGenerator calls.
using System.Security.Cryptography;
using System.Text;

namespace KellermanSoftware.EncryptionLibrary
{
    public enum EncryptionProvider
    {
        AESManagedProvider
    }

    public class Encryption
    {
        // Takes the library's user name and licence key as its callers hand them on.
        public Encryption(string userName, string licenseKey)
        {
        }

        /// <summary>
        /// Encrypts the text with AES under the SHA-256 of the key string and a zero IV, and returns
        /// Base64 text: the same key and text always give the same result.
        /// </summary>
        public string EncryptString(EncryptionProvider provider, string key, string text)
        {
            using (var sha = SHA256.Create())
            using (var aes = new AesManaged { Key = sha.ComputeHash(Encoding.UTF8.GetBytes(key)), IV = new byte[16] })
            using (var encryptor = aes.CreateEncryptor())
            {
                byte[] plain = Encoding.UTF8.GetBytes(text);
                return System.Convert.ToBase64String(encryptor.TransformFinalBlock(plain, 0, plain.Length));
            }
        }
    }
}
