/*
 * Adds an Authorization header of the form "Token <value>" to each request the RestSharp client
 * sends.
 */
using System.Threading.Tasks;
using RestSharp;
using RestSharp.Authenticators;

namespace SchoolRestClients.Clients
{
    public class Authenticator : IAuthenticator
    {
        private readonly string Token;

        public Authenticator(string token)
        {
            Token = token;
        }

        public ValueTask Authenticate(RestClient client, RestRequest request)
        {
            request.AddHeader("Authorization", $"Token {Token}");
            // Completes synchronously, so there is nothing to await.
            return default;
        }
    }
}
