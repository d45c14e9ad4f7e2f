/*
 * Serialised as lowercase strings through StringEnumConverter and EnumMember, so NotDefined
 * travels as "not_defined".
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SchoolRestClients.Enums
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum Gender
    {
        [EnumMember(Value = "male")] Male,
        [EnumMember(Value = "female")] Female,
        [EnumMember(Value = "not_defined")] NotDefined
    }
}
