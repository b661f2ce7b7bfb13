using System;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Jaldevo.Nvm.Clients
{
	/// <summary>
	/// JSON form of the program's models as the server keeps them: only properties that can be read and written
	/// (computed views are left out) and members marked [JsonProperty], interface-typed values with their type
	/// name restricted to the program's own assemblies.
	/// </summary>
	public static partial class ServerJson
	{
		static readonly JsonSerializerSettings settings = new JsonSerializerSettings
		{
			ContractResolver = new WritableContractResolver(),
			ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
			ObjectCreationHandling = ObjectCreationHandling.Replace,
			TypeNameHandling = TypeNameHandling.Auto,
			SerializationBinder = new ProgramTypesBinder(),
			NullValueHandling = NullValueHandling.Ignore,
			Error = (sender, e) => e.ErrorContext.Handled = true,
		};

		public static string Serialize(object value)
		{
			return JsonConvert.SerializeObject(value, settings);
		}

		public static T Deserialize<T>(string json)
		{
			return string.IsNullOrEmpty(json) ? default(T) : JsonConvert.DeserializeObject<T>(json, settings);
		}

		/// <summary>A copy made through the stored form (what a save then a load gives back).</summary>
		public static T Copy<T>(T value)
		{
			return Deserialize<T>(Serialize(value));
		}

		sealed class WritableContractResolver : DefaultContractResolver
		{
			protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
			{
				JsonProperty property = base.CreateProperty(member, memberSerialization);
				var info = member as PropertyInfo;
				if (!member.IsDefined(typeof(JsonPropertyAttribute), true) && (info == null || info.GetSetMethod() == null || info.GetGetMethod() == null || info.GetIndexParameters().Length > 0))
				{
					property.Ignored = true;
				}
				return property;
			}
		}

		/// <summary>Binds type names only to types of the program's assemblies and the framework.</summary>
		sealed class ProgramTypesBinder : DefaultSerializationBinder
		{
			public override Type BindToType(string assemblyName, string typeName)
			{
				string name = assemblyName ?? string.Empty;
				if (!(name.StartsWith("NvmModel") || name.StartsWith("Jaldevo") || name.StartsWith("mscorlib") || name.StartsWith("System")))
				{
					throw new JsonSerializationException("Type not allowed: " + typeName);
				}
				return base.BindToType(assemblyName, typeName);
			}
		}
	}
}
