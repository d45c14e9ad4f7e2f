/*
 * Makes one authenticated POST to the activation route with a JSON body that carries a version
 * field. It returns true unless the response carries an exception, in which case it logs the
 * exception and returns false.
 */
using System;
using RestSharp;
using Serilog;

namespace SchoolRestClients.Clients
{
    public class StatusClient : ClientBase, IStatusClient
    {
        private const string ActivateRoute = "plugins/activate/";

        public StatusClient(string baseUrl, string token, ILogger logger) : base(baseUrl, token, logger)
        {
        }

        public bool SetActiveStatus()
        {
            try
            {
                var request = new RestRequest { Resource = ActivateRoute, Method = Method.Post }.AddJsonBody(new
                {
                    version = "%releaseVersion%"
                });

                var response = RestClient.ExecuteAsync(request).Result;

                // Only an exception recorded on the response counts as failure. The status code is
                // not examined.
                if (response.ErrorException == null)
                    return true;
                throw response.ErrorException;
            }
            catch (Exception e)
            {
                Logger.Error(e, "Во время запроса для активации плагина произошел сбой: {ExMessage}", e.Message);
                return false;
            }
        }
    }
}
