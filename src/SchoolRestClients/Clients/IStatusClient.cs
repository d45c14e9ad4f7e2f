/*
 * Contract for a single activation call that reports success as a bool.
 */
namespace SchoolRestClients.Clients
{
    public interface IStatusClient
    {
        bool SetActiveStatus();
    }
}
