// Part of the frontend stand-in (also linked into the service tests, whose frontend uses it).
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

public static class FrontendCertificate
{
    /// <summary>
    /// A self-signed certificate for ::1, where the gateway looks for the frontend. Any earlier one of the same
    /// subject leaves the current user's trusted roots; a trusted one takes its place there, as a real frontend's
    /// certificate is trusted on the gateway's machine.
    /// </summary>
    public static X509Certificate2 Create(string subject, bool trusted = true)
    {
        using var key = ECDsa.Create();
        var request = new CertificateRequest(subject, key, HashAlgorithmName.SHA256);
        var names = new SubjectAlternativeNameBuilder();
        names.AddIpAddress(IPAddress.IPv6Loopback);
        request.CertificateExtensions.Add(names.Build());
        var certificate = request.CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddYears(1));
        using var store = new X509Store(StoreName.Root, StoreLocation.CurrentUser);
        store.Open(OpenFlags.ReadWrite);
        store.RemoveRange(store.Certificates.Find(X509FindType.FindBySubjectDistinguishedName, certificate.Subject, false));
        if (trusted)
            store.Add(X509CertificateLoader.LoadCertificate(certificate.RawData));
        return certificate;
    }
}
