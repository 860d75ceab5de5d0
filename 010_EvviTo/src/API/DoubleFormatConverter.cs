/*
 * Write-only Newtonsoft.Json converter that writes whole-number doubles as integers.
 */
using System;
using Newtonsoft.Json;

namespace EvviTo.API
{
    public class DoubleFormatConverter : JsonConverter<double>
    {
        public override bool CanRead => false;

        public override void WriteJson(JsonWriter writer, double value, JsonSerializer serializer)
        {
            // A value equal to its truncation has no fraction: 5.0 is written as 5, while 2.5 and
            // NaN are written as doubles.
            if (Math.Truncate(value) == value)
            {
                writer.WriteValue(Convert.ToInt64(value));
            }
            else
            {
                writer.WriteValue(value);
            }
        }

        public override double ReadJson(JsonReader reader, Type objectType, double existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }

    }
}
