/*
 * The three paid states read into the optional Child.Paid value.
 */
namespace SchoolRestClients.Enums;

public enum ChildItemPaid
{
    ON,
    OFF,
    DISABLE
}
