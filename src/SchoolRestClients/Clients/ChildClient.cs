/*
 * Looks up children and locks their cards over REST, keyed by card number, with ChildCache in
 * front of lookups. GetChild returns a cached Child if one is present. Otherwise it fetches from
 * the server, throws if that yields null, and caches the result. LockCard posts to the lock route
 * and caches whatever Child the response deserialises to, so a following GetChild may return that
 * data without a server call. Each call blocks on the async RestSharp call through .Result.
 */
using System;
using Serilog;
using SchoolRestClients.Cache;
using SchoolRestClients.Models;
using RestSharp;

namespace SchoolRestClients.Clients
{
    public class ChildClient : ClientBase, IChildClient
    {
        private const string LockCardRoute = "iiko/customer/{0}/card/lock/";
        private const string GetChildRoute = "iiko/customer/{0}/";
        private readonly ChildCache _childCache;

        public ChildClient(string baseUrl, string token, ILogger logger) : base(baseUrl, token, logger)
        {
            _childCache = new ChildCache();
        }

        public bool LockCard(string cardNumber)
        {
            try
            {
                var restRequest = new RestRequest
                {
                    Resource = string.Format(LockCardRoute, cardNumber),
                    Method = Method.Post
                };
                var restResponse = RestClient.ExecuteAsync<Child>(restRequest).Result;
                _childCache.Set(cardNumber, restResponse.Data);
                return true;
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "При отправке запроса на блокировку карты произошел сбой: {ExMessage}", ex.Message);
                return false;
            }
        }

        public Child GetChild(string cardNumber)
        {
            var cacheChild = _childCache.Get(cardNumber);
            if (cacheChild != null)
            {
                return cacheChild;
            }
            // GetChildFromServer has already logged any failure and returned null, so every
            // failure reaches the caller here as the same generic exception.
            var child = GetChildFromServer(cardNumber) ?? throw new Exception("can't receive child");
            _childCache.Set(cardNumber, child);
            return child;
        }

        private Child? GetChildFromServer(string cardNumber)
        {
            try
            {
                var request = new RestRequest { Resource = string.Format(GetChildRoute, cardNumber), Method = Method.Get };
                var response = RestClient.ExecuteAsync<Child>(request).Result;

                if (response.IsSuccessful)
                {
                    return response.Data;
                }
                // An unsuccessful status becomes an exception, so the catch below logs it together
                // with the response body and returns null.
                throw new Exception("Произошёл сбой при получении данных об ученике \r\n " + response.Content);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "При выполнении запроса к серверру произошел сбой: {ExMessage}", ex.Message);
                return null;
            }
        }
    }
}
