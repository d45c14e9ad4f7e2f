/*
 * Contract for sending a card holder's orders and reporting success.
 */
using System.Collections.Generic;
using SchoolRestClients.Models;

namespace SchoolRestClients.Clients
{
    public interface IOrderClient
    {
        bool SendOrder(List<Order> ordersList, string cardNumber);
    }
}
