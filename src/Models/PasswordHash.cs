/*
 * Turns a password into "salt:hash" text and checks a password against such text. Hash draws a
 * fresh random 16-byte salt and derives 32 bytes with PBKDF2 at 10000 iterations. Matches reads
 * the salt back from the stored text, derives again with the same count and length, and compares
 * the two Base64 strings.
 */
using System;
using System.Security.Cryptography;

namespace Eldavan.Models
{
    /// <summary>
    /// Passwords are stored as a salted PBKDF2 hash, "salt:hash" in Base64, never as they were typed.
    /// </summary>
    public static class PasswordHash
    {
        private const int Iterations = 10000;
        private const int SaltBytes = 16;
        private const int HashBytes = 32;

        public static string Hash(string password)
        {
            if (password == null)
            {
                return null;
            }
            using (var pbkdf2 = new Rfc2898DeriveBytes(password, SaltBytes, Iterations))
            {
                return Convert.ToBase64String(pbkdf2.Salt) + ":" + Convert.ToBase64String(pbkdf2.GetBytes(HashBytes));
            }
        }

        public static bool Matches(string password, string stored)
        {
            // A null stored value, or one without exactly one colon, fails at once instead of
            // reaching the derivation.
            var parts = (stored ?? "").Split(':');
            if (parts.Length != 2)
            {
                return false;
            }
            using (var pbkdf2 = new Rfc2898DeriveBytes(password, Convert.FromBase64String(parts[0]), Iterations))
            {
                return Convert.ToBase64String(pbkdf2.GetBytes(HashBytes)) == parts[1];
            }
        }
    }
}
