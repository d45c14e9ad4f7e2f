/*
 * Describes a child as returned by the customer endpoints and cached by ChildCache, mapped from
 * snake_case JSON with Newtonsoft. Required.Always makes names, gender and photos keys that must
 * be present and non-null, so a response without them fails deserialisation. The other keys may be
 * absent.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Newtonsoft.Json;
using SchoolRestClients.Enums;

namespace SchoolRestClients.Models
{
    public class Child
    {
        /// <summary>
        /// Id stays 0 when the key is absent.
        /// </summary>
        [JsonProperty("id", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)] public int Id { get; set; }

        [JsonProperty("first_name", Required = Required.Always)] public string FirstName { get; set; }

        [JsonProperty("last_name", Required = Required.Always)] public string LastName { get; set; }

        [JsonProperty("middle_name", Required = Required.Always)] public string MiddleName { get; set; }

        /// <summary>
        /// The key must be present but may be null, unlike first_name, which must also be non-null.
        /// </summary>
        [JsonProperty("birthdate", Required = Required.AllowNull)]
        public DateTime? Birthdate { get; set; }

        [JsonProperty("gender", Required = Required.Always)] public Gender Gender { get; set; }

        [JsonProperty("school_name", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string SchoolName { get; set; }

        [JsonProperty("school_class_number", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? SchoolClassNumber { get; set; }

        [JsonProperty("school_class_liter", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)] public string SchoolClassLiter { get; set; }

        /// <summary>
        /// An absent or null balance leaves the default 0, because nulls are ignored for this
        /// non-nullable decimal.
        /// </summary>
        [JsonProperty(
            "balance",
            Required = Required.Default,
            NullValueHandling = NullValueHandling.Ignore)]
        public decimal Balance { get; set; }

        [JsonProperty(
            "paid",
            Required = Required.Default,
            NullValueHandling = NullValueHandling.Ignore)]
        public ChildItemPaid? Paid { get; set; }

        /// <summary>
        /// A missing or null card_blocked reads as false.
        /// </summary>
        [JsonProperty(
            "card_blocked",
            Required = Required.Default,
            NullValueHandling = NullValueHandling.Ignore)]
        public bool CardBlocked { get; set; }


        [JsonProperty(
            "card_number",
            Required = Required.Default,
            NullValueHandling = NullValueHandling.Ignore)]
        public string CardNumber { get; set; }

        [JsonProperty(
            "overdraft_enabled",
            Required = Required.Default,
            NullValueHandling = NullValueHandling.Ignore)]
        public bool IsOverdraftEnabled { get; set; }

        /// <summary>
        /// Pre-initialised so that a Child built in code has an empty collection. When reading
        /// JSON, the key is still mandatory.
        /// </summary>
        [JsonProperty("photos", Required = Required.Always)]
        public ICollection<Photo> Photos { get; set; } =
            new Collection<Photo>();
    }
}
