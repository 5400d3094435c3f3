// JsonFx replacement: writes objects as JSON (public fields, enums by name), handed on to Newtonsoft.Json.
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace JsonFx.Json
{
	public class JsonWriter
	{
		public static string Serialize(object value)
		{
			return JsonConvert.SerializeObject(value, new StringEnumConverter());
		}
	}
}
