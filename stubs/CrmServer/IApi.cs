using System.Net;

namespace CrmServer
{
    /// <summary>
    /// One CRM API of the stand-in. Handle answers the request and returns true when the path is
    /// its own, else returns false without touching the response.
    /// </summary>
    public interface IApi
    {
        bool Handle(HttpListenerContext context, string body);
    }
}
