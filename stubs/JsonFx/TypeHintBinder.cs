// JsonFx replacement: resolves a type hint ("$type": a class name without its assembly) among the
// loaded assemblies, so an answer can name the subclass it carries.
using System;
using System.Linq;
using Newtonsoft.Json.Serialization;

namespace JsonFx.Json
{
	class TypeHintBinder : DefaultSerializationBinder
	{
		public override Type BindToType(string assemblyName, string typeName)
		{
			var type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(typeName)).FirstOrDefault(t => t != null);
			return type ?? base.BindToType(assemblyName, typeName);
		}
	}
}
