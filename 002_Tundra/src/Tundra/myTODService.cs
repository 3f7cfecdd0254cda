/*
 * Adds a Basic Authorization header to each outgoing request up front when PreAuthenticate is set,
 * instead of waiting for a server challenge.
 */
using System;
using System.Text;
using System.Net;

//Authenticates

namespace Tundra
{
    class myTODService : Tundra.WebTODReference.TODService
    {
        protected override WebRequest GetWebRequest(Uri uri)
        {
            HttpWebRequest request = (HttpWebRequest) base.GetWebRequest(uri);

            if (this.PreAuthenticate)
            {
                // Credentials must be assigned beforehand; it is asked for the Basic credential
                // for this URI.
                NetworkCredential credential = this.Credentials.GetCredential(uri, "Basic");

                if (credential != null)
                {
                    byte[] credentialBuffer = new UTF8Encoding().GetBytes(credential.UserName + ":" + credential.Password);
                    // For user "a" and password "b", UTF-8 "a:b" encodes to the header "Basic
                    // YTpi".
                    request.Headers["Authorization"] = "Basic " + Convert.ToBase64String(credentialBuffer);
                }
                else
                {
                    throw new ApplicationException("No network credentials");
                }
            }

            return request;
        }
    }
}
