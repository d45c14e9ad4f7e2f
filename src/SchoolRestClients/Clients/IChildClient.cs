/*
 * Contract for fetching a Child by card number and for locking that card.
 */
using SchoolRestClients.Models;

namespace SchoolRestClients.Clients
{
    public interface IChildClient
    {
        Child GetChild(string CardNumber);
        bool LockCard(string CardNumber);
    }
}
