/*
 * One order sent in the body of OrderClient.SendOrder, serialised to snake_case JSON. The kind key
 * is left out when Kind is null.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System;
using Newtonsoft.Json;
using SchoolRestClients.Enums;

namespace SchoolRestClients.Models
{
    public class Order
    {
        [JsonProperty("iiko_id", Required = Required.Always)] public string IikoId { get; set; }

        [JsonProperty("checkout_order_number", Required = Required.Always)]
        public int CheckoutOrderNumber { get; set; }

        /// <summary>
        /// A DateTimeOffset serialises with its offset, so local and UTC times stay
        /// distinguishable.
        /// </summary>
        [JsonProperty("created_at", Required = Required.Always)]
        public DateTimeOffset CreatedAt { get; set; }

        [JsonProperty("total", Required = Required.Always)] public decimal Total { get; set; }

        [JsonProperty(
            "kind",
            Required = Required.Default,
            NullValueHandling = NullValueHandling.Ignore)]
        public IikoOrderKind? Kind { get; set; }

        /// <summary>
        /// Starts empty, so an order without positions serialises as an empty items array.
        /// </summary>
        [JsonProperty("items", Required = Required.Always)] public ICollection<Position> Items { get; set; } = new Collection<Position>();
    }
}
