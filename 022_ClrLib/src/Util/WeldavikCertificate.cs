/*
 * Turns PEM text into an X509Certificate2 that carries its RSA private key. Convert cuts base64
 * blocks out by label with pemBlock, unwraps a PKCS#8 key to its inner PKCS#1 bytes when no PKCS#1
 * block is present, and reads the RSA fields with a small DER reader made of readHeader and
 * readInteger. readRsaPrivateKey then pads the fields to the lengths RSAParameters needs, taken
 * from the modulus length.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text.RegularExpressions;

namespace ClrLib.Util
{
    public static class WeldavikCertificate
    {
        /// <summary>
        /// Builds a certificate with its private key from PEM text that holds a CERTIFICATE block
        /// and an RSA key block, either "RSA PRIVATE KEY" (PKCS#1) or "PRIVATE KEY" (PKCS#8).
        /// </summary>
        public static X509Certificate2 Convert(string pem)
        {
            var certificate = new X509Certificate2(pemBlock(pem, "CERTIFICATE"));
            // The PKCS#1 label is tried first; pemBlock returns null when the text has no such
            // block, and with neither block the null reaches unwrapPkcs8 and the MemoryStream
            // constructor throws.
            byte[] key = pemBlock(pem, "RSA PRIVATE KEY");
            if (key == null)
            {
                key = unwrapPkcs8(pemBlock(pem, "PRIVATE KEY"));
            }
            var rsa = new RSACryptoServiceProvider();
            rsa.ImportParameters(readRsaPrivateKey(key));
            return certificate.CopyWithPrivateKey(rsa);
        }

        private static byte[] pemBlock(string pem, string label)
        {
            // Singleline lets the dot span the line breaks inside the block, and the lazy match
            // stops at the first END line of the same label; all whitespace is removed before
            // base64 decoding.
            Match match = Regex.Match(pem, "-----BEGIN " + label + "-----(.*?)-----END " + label + "-----", RegexOptions.Singleline);
            return match.Success ? System.Convert.FromBase64String(Regex.Replace(match.Groups[1].Value, @"\s", "")) : null;
        }

        /// <summary>
        /// PrivateKeyInfo: SEQUENCE { version, algorithm SEQUENCE, privateKey OCTET STRING }.
        /// </summary>
        private static byte[] unwrapPkcs8(byte[] der)
        {
            using (var reader = new BinaryReader(new MemoryStream(der)))
            {
                // The outer SEQUENCE length is not needed; reading simply goes on into its
                // content.
                readHeader(reader, 0x30);
                readInteger(reader);
                int algorithmLength = readHeader(reader, 0x30);
                // The algorithm identifier is skipped whole by its length.
                reader.ReadBytes(algorithmLength);
                // The OCTET STRING contents are the PKCS#1 RSAPrivateKey bytes that
                // readRsaPrivateKey parses.
                return reader.ReadBytes(readHeader(reader, 0x04));
            }
        }

        /// <summary>
        /// RSAPrivateKey: SEQUENCE { version, n, e, d, p, q, dp, dq, qinv }.
        /// </summary>
        private static RSAParameters readRsaPrivateKey(byte[] der)
        {
            using (var reader = new BinaryReader(new MemoryStream(der)))
            {
                readHeader(reader, 0x30);
                // The version integer is read and dropped.
                readInteger(reader);
                var parameters = new RSAParameters { Modulus = readInteger(reader), Exponent = readInteger(reader) };
                // RSAParameters wants D as long as the modulus and P, Q, DP, DQ and InverseQ half
                // as long, while DER drops leading zeros; e.g. a 256-byte modulus pads D to 256
                // bytes and the rest to 128.
                int size = parameters.Modulus.Length;
                parameters.D = pad(readInteger(reader), size);
                parameters.P = pad(readInteger(reader), size / 2);
                parameters.Q = pad(readInteger(reader), size / 2);
                parameters.DP = pad(readInteger(reader), size / 2);
                parameters.DQ = pad(readInteger(reader), size / 2);
                parameters.InverseQ = pad(readInteger(reader), size / 2);
                return parameters;
            }
        }

        /// <summary>
        /// Reads one tag byte, throwing on a mismatch, then the length: below 0x80 the byte is the
        /// length, otherwise its low 7 bits count the big-endian length bytes that follow, e.g. 82
        /// 01 00 gives 256; the content is left for the caller.
        /// </summary>
        private static int readHeader(BinaryReader reader, byte expectedTag)
        {
            if (reader.ReadByte() != expectedTag)
            {
                throw new CryptographicException("Unexpected DER tag in the private key.");
            }
            int length = reader.ReadByte();
            if ((length & 0x80) != 0)
            {
                int bytes = length & 0x7f;
                length = 0;
                for (int i = 0; i < bytes; i++)
                {
                    length = (length << 8) | reader.ReadByte();
                }
            }
            return length;
        }

        /// <summary>
        /// An unsigned big-endian integer without the sign byte DER puts before a high first bit.
        /// </summary>
        private static byte[] readInteger(BinaryReader reader)
        {
            // Leading zero bytes are stripped but at least one byte is kept, so 00 C3 gives C3 and
            // a zero integer stays one byte; an empty value stays empty.
            byte[] value = reader.ReadBytes(readHeader(reader, 0x02));
            int start = 0;
            while (start < value.Length - 1 && value[start] == 0)
            {
                start++;
            }
            byte[] result = new byte[value.Length - start];
            Array.Copy(value, start, result, 0, result.Length);
            return result;
        }

        /// <summary>
        /// Left-pads with zero bytes; a value already as long or longer is returned as it is, not
        /// truncated.
        /// </summary>
        private static byte[] pad(byte[] value, int length)
        {
            if (value.Length >= length)
            {
                return value;
            }
            byte[] result = new byte[length];
            Array.Copy(value, 0, result, length - value.Length, value.Length);
            return result;
        }
    }
}
