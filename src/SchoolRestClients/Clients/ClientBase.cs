/*
 * Shared base for the REST clients. It builds one RestClient per instance for the given base URL,
 * with the token authenticator and Newtonsoft JSON serialisation, and keeps the logger for
 * subclasses.
 */
using System;
using RestSharp;
using RestSharp.Serializers.NewtonsoftJson;
using Serilog;

namespace SchoolRestClients.Clients
{
    public abstract class ClientBase
    {
        public ILogger Logger { get; set; }
        public RestClient RestClient { get; set; }

        protected ClientBase(String baseUrl, String token, ILogger logger)
        {
            Logger = logger;
            RestClient = new RestClient(baseUrl)
            {
                Authenticator = new Authenticator(token)
            }.UseNewtonsoftJson();
        }
    }
}
