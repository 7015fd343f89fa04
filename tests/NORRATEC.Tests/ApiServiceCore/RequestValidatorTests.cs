/*
 * Checks RequestValidator's server certificate check against a freshly generated self-signed
 * certificate: it passes when the SHA-256 hash of the certificate's public key matches the primary
 * or the fallback pin, and otherwise falls back to the platform's SslPolicyErrors.
 */
using System;
using System.Net.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using ApiService.Core.Handlers;
using Xunit;

namespace NORRATEC.Tests.ApiServiceCore
{
    public class RequestValidatorTests
    {
        /// <summary>
        /// A case that passes Pin has the computed hash of the test certificate put in its place.
        /// </summary>
        private const string Pin = "PIN";

        /// <summary>
        /// A matching primary or fallback pin passes despite chain errors; two non-matching pins
        /// fail even with no errors. With no pins, the result follows the platform errors. A
        /// configured pin with no certificate and no errors passes.
        /// </summary>
        [Theory]
        [InlineData(Pin, null, true, SslPolicyErrors.RemoteCertificateChainErrors, true)]
        [InlineData("other-key", Pin, true, SslPolicyErrors.RemoteCertificateChainErrors, true)]
        [InlineData("other-key", "another-key", true, SslPolicyErrors.None, false)]
        [InlineData(null, null, true, SslPolicyErrors.None, true)]
        [InlineData(null, null, true, SslPolicyErrors.RemoteCertificateNameMismatch, false)]
        [InlineData(Pin, null, false, SslPolicyErrors.None, true)]
        public void The_server_certificate_passes_when_its_public_key_matches_a_pin_or_else_by_the_platform_check(
            string primary, string fallback, bool withCertificate, SslPolicyErrors errors, bool expected)
        {
            using var key = ECDsa.Create(ECCurve.NamedCurves.nistP256);
            using var certificate = new CertificateRequest("CN=backend", key, HashAlgorithmName.SHA256)
                .CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddDays(1));
            // The pin is the Base64 SHA-256 hash of the certificate's DER SubjectPublicKeyInfo.
            var pin = Convert.ToBase64String(SHA256.HashData(certificate.PublicKey.ExportSubjectPublicKeyInfo()));
            var settings = new TestAppAuthModel
            {
                ApiSslPublicKey = primary == Pin ? pin : primary,
                FallbackApiSslPublicKey = fallback == Pin ? pin : fallback,
            };

            // The sender and the chain are not needed by the check, so this and null are passed.
            var valid = new RequestValidator(settings).ValidateServerCertificate(this, withCertificate ? certificate : null, null, errors);

            Assert.Equal(expected, valid);
        }
    }
}
