/*
 * Builds a registration key from a user name. Generate encrypts the name and its reverse through
 * the shared Encryption instance with one fixed salt, turns each result into a number with
 * GetStableHash, and joins four digits of each around a value from StringTable.i. The constructor
 * must build that instance with the library's user name and license key before Generate is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using KellermanSoftware.EncryptionLibrary;

namespace Security
{
    public class KeyGenerator
    {              
        private Encryption _encryption;
        private String _nameBaeSaltValue = "!1A-Kill-Me-If-You-Find-Me-In-SourceCode@";

        public KeyGenerator(String kellermanUserName, String kellermanLicenseKey)
        {
            _encryption = new Encryption(kellermanUserName, kellermanLicenseKey);
        } 

        /// <summary>
        /// Mixes each byte of the string's UTF-16 encoding into an unsigned 32-bit value with
        /// shifts, adds and XORs, then applies a final mix. The result depends only on the bytes,
        /// so the same string always gives the same number. Overflow wraps on purpose, and
        /// unchecked keeps it from throwing.
        /// </summary>
        public int GetStableHash(string s)
        {
            uint hash = 0;
            foreach (byte b in Encoding.Unicode.GetBytes(s))
            {
                unchecked
                {
                    hash += b;
                    hash += (hash << 10);
                    hash ^= (hash >> 6);
                }
            }
            unchecked
            {
                hash += (hash << 3);
                hash ^= (hash >> 11);
                hash += (hash << 15);
            }
            // Taking the value modulo 1,000,000,000 keeps it below int.MaxValue, so the cast never
            // gives a negative number.
            return (int)(hash % 1000000000u);
        }


        public String Generate(String userName)
        {
            String key = _encryption.EncryptString(EncryptionProvider.AESManagedProvider, _nameBaeSaltValue, userName);

            int firstHash = GetStableHash(key);

            List<Char> charList = new List<Char>(userName.ToCharArray());
            // Reverses by UTF-16 char, so "abc" becomes "cba".
            charList.Reverse();
            String revserUserName = String.Empty;
            foreach (var item in charList)
            {
                revserUserName += item.ToString();
            }

            String key2 = _encryption.EncryptString(EncryptionProvider.AESManagedProvider, _nameBaeSaltValue, revserUserName);

            // The fixed suffix makes this hash input differ from the first, even if the two
            // encrypted strings match.
            int secondHash = GetStableHash(key2 + ";t>ER:rL,:g<7^]");

            // The "0000" format gives at least four digits, so 42 becomes "0042", and 123456789 is
            // cut to its last four, "6789", below.
            string firstNumberStr = firstHash.ToString("0000");
            string secondNumberStr = secondHash.ToString("0000");

            String firstPart = firstNumberStr.Length >= 4 ? firstNumberStr.Substring(firstNumberStr.Length - 4) : firstNumberStr.PadLeft(4, '0');
            String secondPart = secondNumberStr.Length >= 4 ? secondNumberStr.Substring(secondNumberStr.Length - 4) : secondNumberStr.PadLeft(4, '0');

            String layer2Key = firstPart + StringTable.i(2055670713) + secondPart;

            return layer2Key;

        }
    

  }
}
