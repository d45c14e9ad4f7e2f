/*
 * One order line: an amount of a Product, which starts non-null.
 */
using Newtonsoft.Json;

namespace SchoolRestClients.Models;

public class Position
{
    [JsonProperty("amount")]
    public decimal Amount { get; set; }

    [JsonProperty(
        "product",
        Required = Required.Always)]
    public Product Product { get; set; } = new();
}
