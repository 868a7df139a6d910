/*
 * Checks hashGetter against expected digests of short texts. It also checks that hashing a file
 * matches hashing the same text for every algorithm, and that a missing file reports failure with
 * a message instead of throwing.
 */
using System;
using System.IO;
using System.Text;
using MD5CHECKSUM2;
using Xunit;

namespace MD5CHECKSUM2.Tests
{
    public class hashGetterTests
    {
        /// <summary>
        /// Each row hashes the UTF-8 bytes of its text and compares the result with a fixed
        /// expected digest for that algorithm; sha512 has no row here.
        /// </summary>
        [Theory]
        [InlineData(hashGetter.cryptoAlgorithm.md5, "abc", "900150983cd24fb0d6963f7d28e17f72")]
        [InlineData(hashGetter.cryptoAlgorithm.sha1, "abc", "a9993e364706816aba3e25717850c26c9cd0d89d")]
        [InlineData(hashGetter.cryptoAlgorithm.sha256, "abc", "ba7816bf8f01cfea414140de5dae2223b00361a396177a9cb410ff61f20015ad")]
        [InlineData(hashGetter.cryptoAlgorithm.md4, "abc", "a448017aaf21d8525fc10ae87aa6729d")]
        [InlineData(hashGetter.cryptoAlgorithm.ripemd160, "abc", "8eb208f7e05d987a9b044a8e98c6b087f15a0bfc")]
        [InlineData(hashGetter.cryptoAlgorithm.tiger, "abc", "2aab1484e8c158f2bfb8c5ff41b57a525129131c957b5f93")]
        [InlineData(hashGetter.cryptoAlgorithm.sha384, "abc", "cb00753f45a35e8bb5a03d699ac65007272c32ab0eded1631a8b605a43ff5bed8086072ba1e7cc2358baeca134c825a7")]
        [InlineData(hashGetter.cryptoAlgorithm.crc32, "123456789", "cbf43926")]
        public void textGivesCheckValue(hashGetter.cryptoAlgorithm algorithm, string text, string expected)
        {
            hashResult result = hashGetter.getChecksum(text, false, algorithm);

            Assert.True(result.isSucceed);
            Assert.Equal(expected, result.Hashresult);
        }

        [Fact]
        public void fileGivesDigestOfItsContent()
        {
            // larger than one read buffer, so the stream is read in several blocks
            StringBuilder content = new StringBuilder();
            // Lines run from 7 to 11 bytes, 208,890 bytes in total, so the 81,920-byte loop makes
            // three reads that return data.
            for (int i = 0; i < 20000; i++)
            {
                content.Append("line " + i + "\n");
            }
            string path = Path.GetTempFileName();
            // WriteAllText writes UTF-8 without a byte order mark, so the file's bytes equal the
            // input that text mode hashes.
            File.WriteAllText(path, content.ToString());
            try
            {
                // Iterates every enum value, so a new algorithm is covered here without adding a
                // row.
                foreach (hashGetter.cryptoAlgorithm algorithm in Enum.GetValues(typeof(hashGetter.cryptoAlgorithm)))
                {
                    hashResult fromFile = hashGetter.getChecksum(path, true, algorithm);

                    Assert.True(fromFile.isSucceed, algorithm + ": " + fromFile.errorMessage);
                    Assert.Equal(hashGetter.getChecksum(content.ToString(), false, algorithm).Hashresult, fromFile.Hashresult);
                }
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void missingFileFailsWithMessage()
        {
            // A fresh GUID name in the temp folder ensures that the file doesn't exist.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString() + ".bin");

            hashResult result = hashGetter.getChecksum(path, true, hashGetter.cryptoAlgorithm.md5);

            Assert.False(result.isSucceed);
            Assert.Equal("", result.Hashresult);
            Assert.NotEqual("", result.errorMessage);
        }
    }
}
