using ApiService.Core.Models;
using System;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace ApiService.Core.Extensions
{
    internal static class X509Certificate2Extensions
    {
        /// <summary>
        /// An empty pin never matches, and a null certificate compares as null and fails.
        /// </summary>
        internal static bool Validate(this X509Certificate2 certificate, string key)
        {
            return !string.IsNullOrEmpty(key)
                && key == certificate?.GetSha256PublicKeyHash();
        }

        /// <summary>
        /// Hashes the whole DER SubjectPublicKeyInfo, not just the key bytes, so the pin stays
        /// valid across certificate renewals that reuse the key.
        /// </summary>
        private static string GetSha256PublicKeyHash(this X509Certificate2 certificate)
        {
            var publicKeyInfo = GetSubjectPublicKeyInfoRaw(certificate);

            byte[] hash;
            using (var sha256 = new SHA256Managed())
            {
                hash = sha256.ComputeHash(publicKeyInfo);
            }

            return Convert.ToBase64String(hash);
        }

        // parse the x509 DER (binary) encoded data and extract the public key info
        /*
        TBSCertificate is of form:

        Certificate  ::=  SEQUENCE  {
             tbsCertificate       TBSCertificate,
             signatureAlgorithm   AlgorithmIdentifier,
             signature            BIT STRING  }

        TBSCertificate  ::=  SEQUENCE  {
             version         [0]  EXPLICIT Version DEFAULT v1,
             serialNumber         CertificateSerialNumber,
             signature            AlgorithmIdentifier,
             issuer               Name,
             validity             Validity,
             subject              Name,
             subjectPublicKeyInfo SubjectPublicKeyInfo,
             issuerUniqueID  [1]  IMPLICIT UniqueIdentifier OPTIONAL,
             subjectUniqueID [2]  IMPLICIT UniqueIdentifier OPTIONAL,
             extensions      [3]  EXPLICIT Extensions OPTIONAL }

        Retrieves the SubjectPublicKeyInfo
        */
        private static byte[] GetSubjectPublicKeyInfoRaw(X509Certificate2 x509Cert)
        {
            var data = x509Cert.GetRawCertData();

            // unwrap the Certificate
            byte[] rest = AsnNext(ref data, true);

            // take the TBSCertificate, dropping signatureAlgorithm and signature
            var tbsCertificateRaw = AsnNext(ref rest, false);

            // for the rest unwrap the content and wrap into objects
            rest = AsnNext(ref tbsCertificateRaw, true);

            // Fields are read in order. The version field is optional in DER, so a v1 certificate
            // without it would shift every later field by one.
            var tbsCertificate = new TbsCertificate
            {
                // [0] version     --> 1 byte for tag, one for length, 3 bytes for data
                Version = AsnNext(ref rest, false),  // e.g. A0 03 02 01 02
                SerialNumber = AsnNext(ref rest, false),  // e.g., 02 12 6c a9 8f ef c2 fc 44 bb 7b 86 c9 6c 18 0a 09
                Signature = AsnNext(ref rest, false), // e.g., 30 0a 06 08 2a 86 48 ce 3d 04 03 02
                Issuer = AsnNext(ref rest, false),    // e.g., 30 81 a1 31 0b 30 09 06 03 55 04 06 13 02 44 53 ...
                Validity = AsnNext(ref rest, false),  // e.g., 30 3d 32 33 30 32 32 0c 79 67 47 4f 32 30 33 35 35 31 35 30 35 ...
                Subject = AsnNext(ref rest, false),   // e.g., 30 81 a1 31 0b 30 09 06 03 55 04 06 13 02 44 53 31 13 30 ...
                SubjectPublicKeyInfo = AsnNext(ref rest, false), // e.g., 30 3b 06 03 2b 65 70 03 32 00 08 5d fb 71 ...
            };
            return tbsCertificate.SubjectPublicKeyInfo;
        }

        /// <summary>
        /// <para>`buffer` is one of the certificate objects</para>
        /// <para>`unwrap` specifies if the outer tag and length should be
        /// removed or not</para>
        /// <para>`buffer` is re-assign to the rest of the buffer after the
        /// current object</para>
        /// </summary>
        private static byte[] AsnNext(ref byte[] buffer, bool unwrap)
        {
            // sanity check
            if (buffer.Length < 2)
            {
                // A buffer of fewer than two bytes cannot hold a tag and length, so it is returned
                // whole and the remainder is left empty.
                var result = buffer;
                buffer = Array.Empty<byte>();
                return result;
            }

            uint read = 1;

            // extract length, handle 2 cases (short form, long form)
            int length = buffer[read++];
            var sizeBytes = 1;
            // Long form: the low bits give the count of length bytes. For example, 82 01 2C is a
            // length of 300 using 2 length bytes, so sizeBytes becomes 3 including the prefix
            // byte.
            if (length >= 0x80)
            {
                sizeBytes = length & 0xf;
                length = 0;
                for (var i = 0; i < sizeBytes; ++i)
                {
                    length = (length << 8) + buffer[2 + i];
                    ++read;
                }
                ++sizeBytes;
            }

            // prepare returned object
            uint start;
            int size;
            if (unwrap)
            {
                // Unwrapping skips the tag and length bytes; otherwise the whole element, header
                // included, is returned.
                start = 1 + (uint)sizeBytes;
                size = (int)length;
            }
            else
            {
                start = 0;
                size = 1 + sizeBytes + (int)length;
            }
            var rslt = new byte[size];
            Array.Copy(buffer, start, rslt, 0, size);

            // prepare rest of buffer
            var newsize = buffer.Length - (start + size);
            var newbuff = new byte[newsize];
            if (newsize > 0)
                Array.Copy(buffer, start + size, newbuff, 0, newsize);
            buffer = newbuff;

            return rslt;
        }
    }
}
