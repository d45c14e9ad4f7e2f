/*
 * Posts a card holder's orders as a JSON array to the orders route keyed by card number. It
 * returns true when the response carries no exception, and otherwise logs the exception and
 * returns false.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using RestSharp;
using Serilog;
using SchoolRestClients.Models;

namespace SchoolRestClients.Clients
{
    public class OrderClient : ClientBase, IOrderClient
    {
        private const string IikoOrderRoute = "iiko/children/{0}/orders/";

        public OrderClient(String baseUrl, String token, ILogger logger) : base(baseUrl, token, logger)
        {
        }

        public bool SendOrder(List<Order> ordersList, string CardNumber)
        {
            try
            {
                var request = new RestRequest { Resource = string.Format(IikoOrderRoute, CardNumber), Method = Method.Post };
                request.AddOrUpdateHeader("Content-Type", "application/json");
                // The list is serialised with Newtonsoft before sending, so the body is already a
                // JSON string, and an empty list goes out as [].
                request.AddBody(JsonConvert.SerializeObject(ordersList), "application/json");
                var response = RestClient.ExecuteAsync(request).Result;
                // Success means that no exception is recorded on the response. The HTTP status
                // code is not consulted.
                if (response.ErrorException == null)
                    return true;
                throw response.ErrorException;
            }
            catch (Exception e)
            {
                Logger.Error(e, "Во время запроса на передачу данных о заказах на сервер произошел сбой: {ExMessage}", e.Message);
                return false;
            }
        }
    }
}
