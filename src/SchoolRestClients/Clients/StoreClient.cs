/*
 * Sends the given Store records as a JSON array in a PUT to the write-off stores route. It returns
 * true unless the response carries an exception, which it logs before returning false.
 */
using System;
using System.Collections.Generic;
using IikoServerClients.Models;
using Newtonsoft.Json;
using RestSharp;
using Serilog;

namespace SchoolRestClients.Clients
{
    public class StoreClient : ClientBase, IStoreClient
    {
        private const string IikoStoresRoute = "iiko/writeoff_stores/";

        public StoreClient(String baseUrl, String token, ILogger logger) : base(baseUrl, token, logger)
        {
        }

        public bool SendStores(List<Store> storesList)
        {
            try
            {
                var request = new RestRequest { Resource = IikoStoresRoute, Method = Method.Put };

                // The list is serialised with Newtonsoft before sending, so an empty list goes out
                // as [].
                request
                    .AddParameter(
                        "application/json",
                        JsonConvert.SerializeObject(storesList), ParameterType.RequestBody
                    );

                var response = RestClient.ExecuteAsync(request).Result;
                // Only an exception recorded on the response counts as failure. The HTTP status
                // code is not checked.
                if (response.ErrorException == null)
                    return true;
                throw response.ErrorException;
            }
            catch (Exception e)
            {
                Logger.Error(e, "При синхронизации складов произошел сбой: {ExMessage}", e.Message);
                return false;
            }
        }
    }
}
