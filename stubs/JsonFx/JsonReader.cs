// JsonFx replacement: reads JSON into objects (public fields), handed on to Newtonsoft.Json.
using Newtonsoft.Json;

namespace JsonFx.Json
{
	public class JsonReader
	{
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
			return JsonConvert.DeserializeObject<T>(value);
		}
	}
}
