/*
 * A child's photo reference. Url may be absent or null, and in that case it stays null.
 */
using Newtonsoft.Json;

namespace SchoolRestClients.Models
{
    public class Photo
    {
        [JsonProperty(
            "id",
            Required = Required.Always)]
        public int Id { get; set; }

        [JsonProperty(
            "url",
            Required = Required.Default,
            NullValueHandling = NullValueHandling.Ignore)]
        public string Url { get; set; }
    }
}
