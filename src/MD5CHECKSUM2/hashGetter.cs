/*
 * Computes a lowercase hex checksum of a file's bytes or of a string's UTF-8 bytes, using one of
 * nine algorithms. getChecksum opens the input as a stream and turns any failure into a hashResult
 * that carries a message. getDigest sends CRC-32 to System.IO.Hashing, and MD4, Tiger and
 * RIPEMD-160 to Bouncy Castle digests read in blocks. The other algorithms go to the framework's
 * HashAlgorithm.
 */
using System;
using System.IO;
using System.IO.Hashing;
using System.Security.Cryptography;
using System.Text;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Digests;

namespace MD5CHECKSUM2
{
    /// <summary>
    /// Outcome of one call: on failure isSucceed stays false, Hashresult stays empty and
    /// errorMessage is set.
    /// </summary>
    public class hashResult
    {
        public string Hashresult = "";
        public bool isSucceed = false;
        public string errorMessage = "";
    }

    public class hashGetter
    {
        public enum cryptoAlgorithm
        {
            md5,
            md4,
            sha1,
            sha256,
            sha384,
            sha512,
            tiger,
            crc32,
            ripemd160
        }

        public static hashResult getChecksum(string toHash, bool isFile, cryptoAlgorithm algorithm)
        {
            hashResult result = new hashResult();
            try
            {
                // The using block closes the file both on success and when hashing throws.
                using (Stream input = isFile ? (Stream)File.OpenRead(toHash) : new MemoryStream(Encoding.UTF8.GetBytes(toHash)))
                {
                    result.Hashresult = getDigest(input, algorithm);
                }
                result.isSucceed = true;
            }
            catch (Exception exc)
            {
                // Any exception, such as a missing file, leaves Hashresult empty because the
                // assignment above never ran.
                result.errorMessage = exc.Message;
            }
            return result;
        }

        private static string getDigest(Stream input, cryptoAlgorithm algorithm)
        {
            switch (algorithm)
            {
                case cryptoAlgorithm.crc32:
                    Crc32 crc = new Crc32();
                    crc.Append(input);
                    // Formats the checksum as a number: eight lowercase hex digits with leading
                    // zeros, not its stored byte order.
                    return crc.GetCurrentHashAsUInt32().ToString("x8");
                case cryptoAlgorithm.md4:
                    return getDigest(input, new MD4Digest());
                case cryptoAlgorithm.tiger:
                    return getDigest(input, new TigerDigest());
                case cryptoAlgorithm.ripemd160:
                    return getDigest(input, new RipeMD160Digest());
                default:
                    // md5, sha1, sha256, sha384 and sha512 are the framework's own names
                    using (HashAlgorithm hasher = HashAlgorithm.Create(algorithm.ToString().ToUpper()))
                    {
                        return toHex(hasher.ComputeHash(input));
                    }
            }
        }

        private static string getDigest(Stream input, IDigest digest)
        {
            // Input is fed in 81,920-byte blocks, so a large file is never held in memory at once;
            // DoFinal then writes GetDigestSize bytes.
            byte[] buffer = new byte[81920];
            int read;
            while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
            {
                digest.BlockUpdate(buffer, 0, read);
            }
            byte[] hash = new byte[digest.GetDigestSize()];
            digest.DoFinal(hash, 0);
            return toHex(hash);
        }

        private static string toHex(byte[] hash)
        {
            // BitConverter gives "90-01-50" for bytes 0x90, 0x01, 0x50; removing the dashes and
            // lowercasing yields "900150".
            return BitConverter.ToString(hash).Replace("-", "").ToLower();
        }
    }
}
