/*
 * JSON store with iiko_id and name; Required.Always makes Newtonsoft.Json throw when either key is
 * missing or null.
 */
using Newtonsoft.Json;

namespace IikoServerClients.Models
{
    public class Store
    {
        [JsonProperty("iiko_id", Required = Required.Always)]
        public string IikoId { get; set; }

        [JsonProperty("name", Required = Required.Always)]
        public string Name { get; set; }
    }
}
