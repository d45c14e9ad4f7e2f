/*
 * Contract for sending a list of Store records and reporting success.
 */
using System.Collections.Generic;
using IikoServerClients.Models;

namespace SchoolRestClients.Clients
{
    public interface IStoreClient
    {
        bool SendStores(List<Store> storesList);
    }
}
