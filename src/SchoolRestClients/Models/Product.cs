/*
 * Product identity within an order line. All three keys must be present and non-null when read
 * from JSON.
 */
using Newtonsoft.Json;

namespace SchoolRestClients.Models
{
    public class Product
    {
        [JsonProperty("iiko_id", Required = Required.Always)]
        public string IikoId { get; set; }

        [JsonProperty("name", Required = Required.Always)]
        public string Name { get; set; }

        [JsonProperty("description", Required = Required.Always)]
        public string Description { get; set; }
    }
}
