/*
 * Checks a certificate against a Base64 SHA-256 hash of its DER SubjectPublicKeyInfo.
 * GetSubjectPublicKeyInfoRaw walks the raw certificate with AsnNext, hashes the element it
 * returns, and Validate compares the Base64 result with the key. Each AsnNext call takes one
 * element from the front of the buffer and leaves the rest for the next call, so the call order
 * decides which field comes out.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace ApiService.Core.Extensions
{
    internal static class X509CertificateExtensions
    {
        /// <summary>
        /// A null or empty key, or a null certificate, yields false.
        /// </summary>
        internal static bool Validate(this X509Certificate2 certificate, string key)
        {
            return !string.IsNullOrEmpty(key) && key == certificate?.GetSha256PublicKeyHash();
        }

        /// <summary>
        /// Calculates SHA256 hash from certificated for comparison with knowing, trusted certificate.
        /// </summary>
        private static string GetSha256PublicKeyHash(this X509Certificate2 certificate)
        {
            var pki = GetSubjectPublicKeyInfoRaw(certificate);

            byte[] hashedBytes;

            using (var hash = new SHA256Managed())
            {
                hashedBytes = hash.ComputeHash(pki);
            }

            return Convert.ToBase64String(hashedBytes);
        }

        private static byte[] GetSubjectPublicKeyInfoRaw(X509Certificate2 x509Cert)
        {
            byte[] x509CertBytes = x509Cert.GetRawCertData();

            byte[] certBytes = AsnNext(ref x509CertBytes, true);

            byte[] tbsCertBytes = AsnNext(ref certBytes, false);

            // Opens tbsCertificate so that the next calls each skip one of its fields.
            tbsCertBytes = AsnNext(ref tbsCertBytes, true);
            AsnNext(ref tbsCertBytes, false); // version
            AsnNext(ref tbsCertBytes, false); // serialNumber
            AsnNext(ref tbsCertBytes, false); // signature
            AsnNext(ref tbsCertBytes, false); // issuer
            AsnNext(ref tbsCertBytes, false); // validity
            AsnNext(ref tbsCertBytes, false); // subject

            // Kept whole with tag and length, so the hash covers the full DER element.
            return AsnNext(ref tbsCertBytes, false); // subjectPublicKeyInfo
        }

        private static byte[] AsnNext(ref byte[] buffer, bool unwrap)
        {
            byte[] output;

            // Fewer than two bytes cannot hold a tag and a length, so the whole buffer is returned
            // and emptied.
            if (buffer.Length < 0x02)
            {
                output = buffer;
                buffer = Array.Empty<byte>();

                return output;
            }

            var index = 1;
            int length = buffer[index++];

            var lengthb = 0x01;

            if (length >= 0x80)
            {
                // Long form: the low bits count the length bytes that follow. For 0x82 0x01 0x0A,
                // lengthb is 2 and length is 0x010A, which is 266.
                lengthb = length & 0x0F;
                length = 0x00;

                for (var i = 0; i < lengthb; i++)
                {
                    length = (length << 0x08) + buffer[0x02 + i];
                    index++;
                }

                // Counts the first length byte as well, giving 3 in the example.
                lengthb++;
            }

            int outputOffset;
            int outputLength;

            if (unwrap)
            {
                // Skips the tag and the length bytes: offset 4, with 266 content bytes.
                outputOffset = 0x01 + lengthb;
                outputLength = length;
            }
            else
            {
                outputOffset = 0x00;
                // The whole element: 1 + 3 + 266 = 270 bytes.
                outputLength = 0x01 + lengthb + length;
            }

            output = new byte[outputLength];
            Array.Copy(buffer, outputOffset, output, 0x00, outputLength);

            var remainingLength = buffer.Length - (outputOffset + outputLength);

            var remaining = new byte[remainingLength];

            if (remainingLength != 0)
            {
                Array.Copy(buffer, outputOffset + outputLength, remaining, 0, remainingLength);
            }

            buffer = remaining;

            return output;
        }
    }
}
