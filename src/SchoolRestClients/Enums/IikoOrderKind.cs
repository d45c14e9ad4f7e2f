/*
 * Kinds for Order.Kind. With no converter, Newtonsoft writes them as numbers, with Buffet as 0.
 */
namespace SchoolRestClients.Enums
{
    public enum IikoOrderKind
    {
        Buffet,
        Paid,
        Social,
        Subsidized
    }
}
