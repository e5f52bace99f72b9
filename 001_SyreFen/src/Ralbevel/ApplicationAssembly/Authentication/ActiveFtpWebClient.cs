/*
 * A WebClient that switches FTP transfers to active mode and leaves HTTP requests unchanged.
 */
using System;
using System.Net;
using System.Runtime.CompilerServices;

namespace Ralbevel.ApplicationAssembly.Authentication
{
    class ActiveFtpWebClient : WebClient
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override WebRequest GetWebRequest(Uri address)
        {
            try
            {
                // For a non-FTP address this cast throws, and the catch below retries as HTTP.
                FtpWebRequest request = (FtpWebRequest)base.GetWebRequest(address);
                // In active mode the server opens the data connection back to the client.
                request.UsePassive = false;
                return request;
            }
            catch
            {
                // Any request that is neither FTP nor HTTP fails this cast too, and the exception
                // reaches the caller.
                return (HttpWebRequest)base.GetWebRequest(address);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ActiveFtpWebClient()
        {
        }
        
    }
    
}
