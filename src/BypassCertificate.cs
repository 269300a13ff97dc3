using System;
using System.Security.Cryptography.X509Certificates;
using UnityEngine.Networking;

/// <summary>
/// Accepts a server certificate only when a chain can be built for it, without checking revocation,
/// and it is issued for the host that the request goes to.
/// </summary>
public class BypassCertificate : CertificateHandler
{
    private readonly string host;

    public BypassCertificate(string host)
    {
        this.host = host;
    }

    protected override bool ValidateCertificate(byte[] certificateData)
    {
        // An empty or absent certificate is rejected.
        if (certificateData == null || certificateData.Length == 0)
        {
            return false;
        }

        try
        {
            X509Certificate2 certificate = new X509Certificate2(certificateData);
            using (X509Chain chain = new X509Chain())
            {
                chain.ChainPolicy.RevocationMode = X509RevocationMode.NoCheck;
                return chain.Build(certificate) && certificate.MatchesHostname(host);
            }
        }
        catch (Exception)
        {
            // Data that cannot be parsed as a certificate is rejected rather than thrown.
            return false;
        }
    }
}
