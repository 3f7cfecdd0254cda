/*
 * Accepts a server certificate only when the reported problem code is zero; the main menu installs
 * this policy for all HTTPS calls.
 */
using System.Net;
using System.Security.Cryptography.X509Certificates;


namespace Tundra
{
    public class TrustAllCertificatePolicy: ICertificatePolicy
    {
        public TrustAllCertificatePolicy() {}

        public bool CheckValidationResult(ServicePoint sp,
            X509Certificate cert, WebRequest req, int problem)
        {
            return problem == 0;
        }
    }

}
