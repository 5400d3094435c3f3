// JsonFx replacement: reads JSON into objects (public fields), handed on to Newtonsoft.Json. An object
// may name its class in a "$type" type hint.
using Newtonsoft.Json;

namespace JsonFx.Json
{
	public class JsonReader
	{
		static readonly JsonSerializerSettings settings = new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.Auto, SerializationBinder = new TypeHintBinder() };
		readonly string input;

		public JsonReader(string input)
		{
			this.input = input;
		}

		public T Deserialize<T>()
		{
			return Deserialize<T>(input);
		}

		public T[] DeserializeArray<T>()
		{
			return Deserialize<T[]>(input);
		}

		public static T Deserialize<T>(string value)
		{
			return JsonConvert.DeserializeObject<T>(value, settings);
		}
	}
}
